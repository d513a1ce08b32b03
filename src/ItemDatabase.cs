/*
 * Serializable list of item definitions that the inventory searches by name.
 */
using UnityEngine;

[System.Serializable]
public class ItemDatabase
{
    [SerializeField]
    public InventoryItem[] items;
}
