using UnityEngine;

/// <summary>
/// The movement stick; closed when the player dies or the round ends, and reopened on respawn, as
/// TouchRotate is.
/// </summary>
public class TouchMove : MonoBehaviour
{
    public static TouchMove Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Close()
    {
        this.enabled = false;
    }

    public void Rest()
    {
        this.enabled = true;
    }
}
