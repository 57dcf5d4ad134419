/*
 * Picks a random pair of DNA letters when constructed and makes coloured clones of the scene's
 * TopDNA and BottomDNA objects for them. Each letter is a uniform pick among the four DNA enum
 * names. Both halves use the same colours: A red, C green, T yellow, G blue. The sprite for each
 * letter is loaded from Resources by the letter's name.
 */
using UnityEngine;
public class DNAPairGeneratorClass{
    char DNALetter01;
    char DNALetter02;
    public string DNA_Pair;
    public GameObject topDNA;
    public GameObject bottomDNA;
    public string DNASequence;

    enum DNA
    {
        C, A, G, T
    }
    
    public DNAPairGeneratorClass(){
        // GameObject.Find only finds active objects, so both templates must be active in the scene
        // when a pair is constructed, or the clone methods have nothing to copy.
        bottomDNA = GameObject.Find("BottomDNA");
        topDNA = GameObject.Find("TopDNA");
        // The int Random.Range excludes its upper bound, giving 0 to 3. The value is cast to DNA,
        // and the first character of its name is kept, for example 2 gives G and then 'G'.
        DNALetter01 = ((DNA)Random.Range(0, System.Enum.GetNames(typeof(DNA)).Length)).ToString()[0];
        DNALetter02 = ((DNA)Random.Range(0, System.Enum.GetNames(typeof(DNA)).Length)).ToString()[0];
        DNA_Pair = DNALetter01.ToString() + DNALetter02.ToString();
    }
    public char Letter01
    {
        get
        {return DNALetter01;}
    }
    public char Letter02
    {
        get
        { return DNALetter02;}
    }
    public Sprite Letter01Sprite
    {
        get
        { return Resources.Load<Sprite>(DNALetter01.ToString());}
    }
    public Sprite Letter02Sprite
    {
        get
        { return Resources.Load<Sprite>(DNALetter02.ToString());}
    }

    public string DNAPair{
        get
        { return DNA_Pair;}
    }
    public GameObject GetTopGameObject()
    {
        if(DNALetter01 == 'A')
        {
            GameObject clone = GameObject.Instantiate(topDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.red;
            return clone;
        }
        else if (DNALetter01 == 'C')
        {
            GameObject clone = GameObject.Instantiate(topDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.green;
            return clone;
        }
        else if (DNALetter01 == 'T')
        {
            GameObject clone = GameObject.Instantiate(topDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.yellow;
            return clone;
        }
        else if (DNALetter01 == 'G')
        {
            GameObject clone = GameObject.Instantiate(topDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.blue;
            return clone;
        }
        else{
            // The constructor only produces C, A, G or T, so a pair it made never reaches this
            // null return.
            Debug.LogError("You should never get this error... Check if there are missing TopDNA or BottomDNA game objects");
            return null;
        }
    }
        /// <summary>
        /// Mirrors GetTopGameObject, using the second letter and the BottomDNA template.
        /// </summary>
        public GameObject GetBottomGameObject()
    {
        if (DNALetter02 == 'A')
        {
            GameObject clone = GameObject.Instantiate(bottomDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.red;
            return clone;
        }
        else if (DNALetter02 == 'C')
        {
            GameObject clone = GameObject.Instantiate(bottomDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.green;
            return clone;
        }
        else if (DNALetter02 == 'T')
        {
            GameObject clone = GameObject.Instantiate(bottomDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.yellow;
            return clone;
        }
        else if (DNALetter02 == 'G')
        {
            GameObject clone = GameObject.Instantiate(bottomDNA);
            clone.GetComponent<SpriteRenderer>().color = Color.blue;
            return clone;
        }
        else
        {
            Debug.LogError("You should never get this error... Check if there are missing TopDNA or BottomDNA game objects");
            return null;
        }
    }
}
