using UnityEngine;
using UnityEngine.UI;
using MyHeroicHide;

public class ParseManagerInGame : MonoBehaviour
{
    /// <summary>
    /// Empty constructor, with no fields or behaviour in this class.
    /// </summary>
    public ParseManagerInGame()
    {
    }
}
