/*
 * Sets a seed sprite on a SpriteRenderer from a land id, the same way RipeFruit does for fruit.
 * Awake builds a type-to-sprite dictionary from the inspector list. setSeedType maps land ids 1 to
 * 9 to the enum and swaps the sprite when one is listed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class seed : MonoBehaviour
{
    /// <summary>
    /// Separate from RipeFruit.SeedType; values 0 to 8 line up with land ids 1 to 9.
    /// </summary>
    public enum SeedType
    {
        BAI_CAI = 0,
        FAN_QIE = 1,
        NAN_GUA = 2,
        LUO_BO = 3,
        YU_MI = 4,
        QIE_ZI = 5,
        XI_GUA = 6,
        PU_TAO = 7,
        CAO_MEI = 8
    }

    [Serializable]
    public struct SeedSprite
    {
        public SeedType seedType;
        public Sprite seedsprite;
    }
    public SeedSprite[] Sprites;
    public Dictionary<SeedType, Sprite> SpriteDic;   //种类对应的Sprite字典

    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;

    void Awake()
    {
        SpriteDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // Duplicate types keep the first sprite.
            if (!SpriteDic.ContainsKey(Sprites[i].seedType))
            {
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].seedsprite);
            }
        }
    }


    /// <summary>
    /// Called from LandControl.updateLand. For example, id 9 gives CAO_MEI (8), and an unknown id
    /// such as 0 or 10 falls back to BAI_CAI.
    /// </summary>
    public void setSeedType(int id)
    {
        SeedType type;
        switch (id)
        {
            case 1:
                type = SeedType.BAI_CAI;
                break;
            case 2:
                type = SeedType.FAN_QIE;
                break;
            case 3:
                type = SeedType.NAN_GUA;
                break;
            case 4:
                type = SeedType.LUO_BO;
                break;
            case 5:
                type = SeedType.YU_MI;
                break;
            case 6:
                type = SeedType.QIE_ZI;
                break;
            case 7:
                type = SeedType.XI_GUA;
                break;
            case 8:
                type = SeedType.PU_TAO;
                break;
            case 9:
                type = SeedType.CAO_MEI;
                break;
            default:
                type = SeedType.BAI_CAI;
                break;
        }


        Spriteflower = type;
        // Without a listed sprite the renderer keeps its sprite, while Spriteflower still changes.
        if (SpriteDic.ContainsKey(type))
        {
            spriteCompent.sprite = SpriteDic[type];
        }
    }
}
