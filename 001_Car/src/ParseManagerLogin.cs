/*
 * Declares a component with only an empty public constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParseManagerLogin : MonoBehaviour
{
    public ParseManagerLogin()
    {

    }
}
