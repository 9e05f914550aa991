using UnityEngine;
using UnityEngine.UI;
using MyHeroicHide;

public class ParseManagerLogin : MonoBehaviour
{
    /// <summary>
    /// Empty constructor, with no fields or behaviour in this class.
    /// </summary>
    public ParseManagerLogin()
    {

    }
}
