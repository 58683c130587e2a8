/*
 * Sets a fruit sprite on a SpriteRenderer from a land id. Awake turns the inspector list of type
 * and sprite pairs into a dictionary. setFruitType maps land ids 1 to 9 onto the nine enum values
 * before looking up the sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class RipeFruit : MonoBehaviour
{
    public enum SeedType
    {
        LAND_BAI_CAI = 0,
        LAND_FAN_QIE = 1,
        LAND_NAN_GUA = 2,
        LAND_LUO_BO = 3,
        LAND_YU_MI = 4,
        LAND_QIE_ZI = 5,
        LAND_XI_GUA = 6,
        LAND_PU_TAO = 7,
        LAND_CAO_MEI = 8
    }

    [Serializable]
    public struct RipeFruitSprite
    {
        public SeedType seedType;
        public Sprite fruitsprite;
    }
    public RipeFruitSprite[] Sprites;
    public Dictionary<SeedType, Sprite> SpriteDic;   //种类对应的Sprite字典

    public SeedType Spriteflower;

    public SpriteRenderer spriteCompent;

    void Awake()
    {
        SpriteDic = new Dictionary<SeedType, Sprite>();
        for (int i = 0; i < Sprites.Length; i++)
        {
            // For a duplicated type the first pair wins; later ones are skipped instead of
            // throwing.
            if (!SpriteDic.ContainsKey(Sprites[i].seedType))
            {
                SpriteDic.Add(Sprites[i].seedType, Sprites[i].fruitsprite);
            }
        }
    }


    /// <summary>
    /// Called from LandControl.updateLand. The id is one more than the enum value, so id 3 gives
    /// LAND_NAN_GUA (2). Any other id falls back to LAND_BAI_CAI.
    /// </summary>
    public void setFruitType(int id)
    {
        SeedType type;
        switch (id)
        {
            case 1:
                type = SeedType.LAND_BAI_CAI;
                break;
            case 2:
                type = SeedType.LAND_FAN_QIE;
                break;
            case 3:
                type = SeedType.LAND_NAN_GUA;
                break;
            case 4:
                type = SeedType.LAND_LUO_BO;
                break;
            case 5:
                type = SeedType.LAND_YU_MI;
                break;
            case 6:
                type = SeedType.LAND_QIE_ZI;
                break;
            case 7:
                type = SeedType.LAND_XI_GUA;
                break;
            case 8:
                type = SeedType.LAND_PU_TAO;
                break;
            case 9:
                type = SeedType.LAND_CAO_MEI;
                break;
            default:
                type = SeedType.LAND_BAI_CAI;
                break;
        }


        Spriteflower = type;
        // A type with no sprite in the list keeps the current sprite, while Spriteflower still
        // records the type.
        if (SpriteDic.ContainsKey(type))
        {
            spriteCompent.sprite = SpriteDic[type];
        }
    }
}
