/*
 * Holds one SpriteRenderer per body part and swaps their sprites, indexed by the Pieces enum,
 * whose order must match any sprite array passed in.
 */
using UnityEngine;

public class CharacterClass : MonoBehaviour {

    // NOTE: IF YOU CHANGE THIS, YOU MUST CHANGE SPRITESETCLASS
    public enum Pieces
    {
        HEAD,
        HAND_LEFT,
        ARM_LEFT,
        TORSO,
        HAND_RIGHT,
        ARM_RIGHT,
        FOOT_LEFT,
        LEG_LEFT,
        FOOT_RIGHT,
        LEG_RIGHT,
        NumOfPieces
    };

    

    /// <summary>
    /// NumOfPieces is the count of the ten real parts, so every other enum value indexes one slot.
    /// </summary>
    public SpriteRenderer[] pieces = new SpriteRenderer[(int)Pieces.NumOfPieces];

    public void SetSprite(Pieces name, Sprite sprite)
    {
        pieces[(int)name].sprite = sprite;
    }

    public void SetCharacterSet(Sprite[] newSprites)
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            // newSprites is read at the same index and must be at least pieces.Length long.
            pieces[i].sprite = newSprites[i];
        }
    }
}
