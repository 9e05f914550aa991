/// <summary>
/// A tune product; Prerequirements.UnlockAtLevel is the pilot level that unlocks it.
/// </summary>
[System.Serializable]
public class TuneBase
{
    public Prerequirement Prerequirements = new Prerequirement();
}
