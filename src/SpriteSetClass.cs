using UnityEngine;

// MUST INCLUDE IN THE SAME ORDER:
// HEAD
// LEFT_ARM HAND
// LEFT ARM
// TORSO
// RIGHT ARM HAND
// RIGHT ARM
// LEFT LEG FOOT
// LEFT LEG
// RIGHT LEG FOOT
// RIGHT LEG

public class SpriteSetClass : MonoBehaviour {
    /// <summary>
    /// Decides which GetSets list a set is filed into.
    /// </summary>
    public enum Set
    {
        NORMAL,         //Any of the 10 sprites with proper percentage
        CHIMERA,        //1 piece with proper percentage, rest of the pieces messed up
        WEIRD,          //Unique pieces, prites added using one piece switcheroo
        INCOMPLETE,     //If 1 piece is incomplete AKA torso is missing
        FAILURE         //Torso and solution sprites. Solution sprite shows character below 20%
    }
    public Set type = Set.NORMAL;
	
	/// <summary>
	/// Must follow the Pieces order; FAILURE sets only use element 0.
	/// </summary>
	public Sprite[] pieces = new Sprite[(int)CharacterClass.Pieces.NumOfPieces];
}
