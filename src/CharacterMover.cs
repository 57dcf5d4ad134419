/*
 * Makes body parts sway back and forth. Each frame Rotate eases a piece toward its start rotation
 * turned by a fixed Z angle, then back toward the start, flipping direction whenever it comes
 * within 1 degree. Start must run first to record the start rotations and set every piece heading
 * outward.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour {

    public Transform[] moveablePieces = new Transform[(int)CharacterClass.Pieces.NumOfPieces];
    /// <summary>
    /// A value of true means the piece is heading to its offset target, and false means it is
    /// heading back to its start rotation.
    /// </summary>
    private bool[] newRotate = new bool[(int)CharacterClass.Pieces.NumOfPieces];
    private Quaternion[] startRotate = new Quaternion[(int)CharacterClass.Pieces.NumOfPieces];

	public void Start () {
		for(int i = 0; i < newRotate.Length; i++) {
            newRotate[i] = true;
            // The loop covers all NumOfPieces entries, so moveablePieces needs a Transform in
            // every slot, including the pieces Update never rotates.
            startRotate[i] = moveablePieces[i].transform.rotation;
        }
	}
	
	private void Update () {
        //Go to CharacterClass to see the order of the Pieces
        Rotate(CharacterClass.Pieces.HEAD, -15, 0.02f);
        Rotate(CharacterClass.Pieces.HAND_LEFT, 10, 0.02f);
        Rotate(CharacterClass.Pieces.ARM_LEFT, 10, 0.014f);
        Rotate(CharacterClass.Pieces.HAND_RIGHT, 9, 0.02f);
        Rotate(CharacterClass.Pieces.ARM_RIGHT, -8, 0.02f);
        Rotate(CharacterClass.Pieces.LEG_LEFT, -6, 0.01f);
        Rotate(CharacterClass.Pieces.FOOT_LEFT, 2, 0.02f);
    }

    public void Rotate(CharacterClass.Pieces piece, float angle, float speed)
    {
        Quaternion target = startRotate[(int)piece];
        // The target is the recorded start rotation with a further turn about local Z by angle
        // degrees, for example -15 for the head.
        target *= Quaternion.Euler(0, 0, angle);
        if (newRotate[(int)piece])
        {
            // Slerp with a fixed fraction closes that share of the remaining gap each frame, so
            // motion eases out and its speed depends on frame rate. For example, 0.02 closes 2%
            // per frame.
            moveablePieces[(int)piece].transform.rotation = Quaternion.Slerp(moveablePieces[(int)piece].transform.rotation, target, speed);
            float rotatingAngle = Quaternion.Angle(moveablePieces[(int)piece].transform.rotation, target);
            // Quaternion.Angle returns 0 or more, so this flips direction once the piece is within
            // 1 degree of its target.
            if (rotatingAngle < 1 && rotatingAngle > -1) newRotate[(int)piece] = false;
        }
        else
        {
            moveablePieces[(int)piece].transform.rotation = Quaternion.Slerp(moveablePieces[(int)piece].transform.rotation, startRotate[(int)piece], speed);
            float rotatingAngle = Quaternion.Angle(moveablePieces[(int)piece].transform.rotation, startRotate[(int)piece]);
            if (rotatingAngle < 1 && rotatingAngle > -1) newRotate[(int)piece] = true;
        }
    }
}
