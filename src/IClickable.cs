/*
 * Mouse callbacks for hover and button presses, implemented by WindMill and WorldTile.
 */
using UnityEngine;

interface IClickable 
{
    void HoverEnter();
    void HoverExit();
    void LeftClickDown();
    void RightClickDown();
}
