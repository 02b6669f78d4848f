// Stand-in for UFPS's player event handler: the Dead activity the game reads.
using UnityEngine;

public class vp_Activity
{
    public bool Active;
}

public class vp_PlayerEventHandler : MonoBehaviour
{
    public vp_Activity Dead = new vp_Activity();
}
