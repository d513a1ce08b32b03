/*
 * A MonoBehaviour that forwards each IClickable callback, plus trample, to a matching delegate and
 * does nothing while that delegate is unset.
 */
using UnityEngine;

public class WorldTile : MonoBehaviour, IClickable
{
    public Tile tile;
    public System.Action onHoverEnter;
    public System.Action onHoverExit;
    public System.Action onLeftClickDown;
    
    public System.Action onRightClickDown;

    public System.Action onTrample;

    public void Trample()
    {
        onTrample?.Invoke();
    }

    public void HoverEnter()
    {
        onHoverEnter?.Invoke();
    }

    public void HoverExit()
    {
        onHoverExit?.Invoke();
    }

    public void LeftClickDown()
    {
        onLeftClickDown?.Invoke();
    }

    public void RightClickDown()
    {
        // The same null guard as the other forwarders, written out in full.
        if(onRightClickDown != null)
        {
            onRightClickDown.Invoke();
        }
    }
}
