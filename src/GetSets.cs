using System.Collections.Generic;
using UnityEngine;

public class GetSets : MonoBehaviour {

    public CharacterClass startCharacter;
    public CharacterClass endCharacter;

    public SpriteSetClass[] sets;
    //List stores the index position of the sets so we do not need to store duplicate sprites
    public List<int> starters;
    public List<int> chimeras;
    public List<int> weirds;
    public List<int> incompletes;
    public List<int> failures;

    private int currentSet = 0;
    private System.Random rand = new System.Random();

    /// <summary>
    /// The type lists are appended to, so calling this twice adds every index again.
    /// </summary>
    public void GenerateStarterCharacter()
    {
        sets = gameObject.GetComponentsInChildren<SpriteSetClass>();
        StoreTypeSets();
        ResetStarter();
    }

    public void ResetStarter()
    {
        for (int x = 0; x < (int)CharacterClass.Pieces.NumOfPieces; x++)
            startCharacter.SetSprite((CharacterClass.Pieces)x, null);
    }

    private void StoreTypeSets()
    {
        for (int x = 0; x < sets.Length; x++)
        {
            if (sets[x].type == SpriteSetClass.Set.NORMAL)
                starters.Add(x);
            else if (sets[x].type == SpriteSetClass.Set.CHIMERA)
                chimeras.Add(x);
            else if (sets[x].type == SpriteSetClass.Set.WEIRD)
                weirds.Add(x);
            else if (sets[x].type == SpriteSetClass.Set.INCOMPLETE)
                incompletes.Add(x);
            else if (sets[x].type == SpriteSetClass.Set.FAILURE)
                failures.Add(x);
        }
    }

    public void SetStarter()
    {
        //Sets the starter character
        int randIndex = Random.Range(0, starters.Count);
        // Avoids picking the set in currentSet, an index into sets, so the list entry is compared.
        if (starters[randIndex] == currentSet)
        {
            randIndex++;
            // Wraps to 0 when the bump passes the end of the list.
            if (randIndex >= starters.Count)
                randIndex = 0;
        }
        startCharacter.SetCharacterSet(sets[starters[randIndex]].pieces);
        currentSet = starters[randIndex];
    }

    /// <summary>
    /// The failure set's first sprite is placed on the torso slot with every other slot left empty.
    /// </summary>
    public void SetFail()
    {
        int randIndex = GetRandomSet(failures);
        SetNULL();
        // randIndex is already an index into sets, as GetRandomSet returns a list entry.
        endCharacter.SetSprite(CharacterClass.Pieces.TORSO, sets[randIndex].pieces[0]);
    }
    public void SetNULL()
    {
        for (int x = 0; x < (int)CharacterClass.Pieces.NumOfPieces; x++)
            endCharacter.SetSprite((CharacterClass.Pieces)x, null);
    }


    /// <summary>
    /// At or below 20 the whole character fails; above it, each piece is rolled on its own.
    /// </summary>
    public void ChangePieces(float percentage)
    {
        //Changes the end character depending on the given percentage
        if (percentage <= 20f)
        {
            print("FAILURE");
            SetFail();
        }
        else
        {
            for (int x = 0; x < (int)CharacterClass.Pieces.NumOfPieces; x++)
                DetermineType(percentage, (CharacterClass.Pieces)x);
        }


        //If score is not perfect, set the torso onto the torso spot
        if (percentage != 100f)
        {
            int y;
            for (y = 0; y < (int)CharacterClass.Pieces.NumOfPieces; y++)
            {
                if (endCharacter.pieces[y].sprite != startCharacter.pieces[y].sprite)
                {
                    break;
                }
            }
            //Extra check if the starter character ended up being the end character. 
            //If it is, set the torso to the weird torso
            if (y == (int)CharacterClass.Pieces.NumOfPieces)
            {
                print("perfect score not deserved");
                int randIndex = GetRandomSet(weirds);
                SetPiece(randIndex, CharacterClass.Pieces.TORSO);
            }
        }
    }

    /// <summary>
    /// Returns an entry of typeArray, that is an index into sets; an empty list throws.
    /// </summary>
    private int GetRandomSet(List<int> typeArray)
    {
        int randIndex = rand.Next(0, typeArray.Count);
        if (typeArray[randIndex] == currentSet)
        {
            randIndex++;
            if (randIndex >= typeArray.Count)
                randIndex = 0;
        }
        return (typeArray[randIndex]);
    }

    public void DetermineType(float percentage, CharacterClass.Pieces piece)
    {
        int index = 0;
        //Random number between 0 and 100. Depending on if the random number is smaller than the percentage, the sprite is chosen
        int roll = Random.Range(0, 100);
        if (roll < percentage)
        {
            index = currentSet;
        }
        else if (roll < percentage + 10)
        {
            //If perfect percentage is NOT met
            index = GetRandomSet(starters);
        }
        else if (roll < percentage + 25)
        {
            index = GetRandomSet(chimeras);
        }
        else if (roll < percentage + 40)
        {
            index = GetRandomSet(weirds);
        }
        else if (roll < percentage + 60)
        {
            index = GetRandomSet(incompletes);
        }

        // Rolls above every band fall back to index 0, the first set.
        SetPiece(index, piece);
    }
    //PIECE MUST BE ONE OF THE NUMBERS IN THE CharacterClass.Pieces enum
    public void SetPiece(int index, CharacterClass.Pieces piece)
    {
        endCharacter.SetSprite(piece, sets[index].pieces[(int)piece]);
    }
}
