using UnityEngine;

/// <summary>
/// The scene's analytics reporter.
/// </summary>
public class GoogleAnalyticsScene : MonoBehaviour
{
}
