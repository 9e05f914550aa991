/*
 * Two components, HeroicData and HeroicUser, each with only an empty constructor.
 */
using UnityEngine;
public class HeroicData : MonoBehaviour
{


    public HeroicData()
    {

    }
}
public class HeroicUser : MonoBehaviour
{


    public HeroicUser()
    {

    }
}
