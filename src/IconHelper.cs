/*
 * Loads a head icon sprite from Resources by number; 3 gives Textures/HeadIcon/head_3.
 */
using System;
using UnityEngine;

public static class IconHelper
{
    public static Sprite GetHeadIconSprite(Int32 icon)
    {
        return Resources.Load<Sprite>("Textures/HeadIcon/head_" + icon);
    }
}
