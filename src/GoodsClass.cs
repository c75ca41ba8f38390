/*
 * Exposes three facts about an item: its price, name and level.
 */
using UnityEngine;

public interface GoodsClass
{
    int GetPrice();
    string GetName();
    string GetLevel();
}
