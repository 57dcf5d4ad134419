/*
 * Builds a row of paired letter images on a helix object and slides that helix left as the player
 * works through it. CreateHelix makes DNAPairs new pair objects and appends their letters to
 * DNASequence. It then finds the helix's left edge from its renderer width and starts
 * AnimatePairs, which shows each pair large, then shrinks it and clones both images onto the
 * helix. UpdateDNA is called each frame from outside and reads iterator and letterCounter from a
 * CompareLetterAndCode on the same object. InitializeHelix must run before CreateHelix or Reset,
 * because both restore startHelixPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DNAStringClass : MonoBehaviour
{
    public DNAPairGeneratorClass DnaPairGeneratorClass;
    /// <summary>
    /// CreateHelix appends to this rather than replacing it, so it has to be emptied between
    /// rounds; GameController.Restart does that.
    /// </summary>
    public string DNASequence = string.Empty;

    public Text DNASequenceDisplay;

    public List<DNAPairGeneratorClass> DNA;
    public List<GameObject> DNAGameObjectList;
    public GameObject topDNA;
    public GameObject bottomDNA;
    public GameObject helix1;
    private float HelixWidth;
    private Vector3 bottomLeft;
    private Vector3 topLeft;
    private float X = -10.25f;
    private float scaleY = 0.5f;
    private float BottomYgap = -0.0f;
    private float TopYgap = -0.0f;
    public int DNAPairs = 12;


    public Transform startingSmallTopDNAPos;
    public Transform startingSmallBottomDNAPos;
    public Transform startingTopDNAPos;
    public Transform startingBottomDNAPos;

    private float totalDistMoved = 0.0f;
    private float timer = 0.0f;

    private float helixWidth;
    private float timer2 = 0.0f;

    private bool doneForeach = false;
    public bool doneSequence = false;

    public GameObject Indicator;

    private Vector3 startHelixPos;

    /// <summary>
    /// Records where the helix starts so that Reset and CreateHelix can put it back after it has
    /// scrolled.
    /// </summary>
    public void InitializeHelix()
    {
        startHelixPos = helix1.transform.position;
    }

    public void Reset()
    {
        // Each clone is deactivated first because Destroy only takes effect at the end of the
        // frame, and the clone would stay visible until then.
        foreach (var dnaImage in DNAGameObjectList)
        {
            dnaImage.SetActive(false);
            Destroy(dnaImage);
        }

        DNAGameObjectList.Clear();
        DNA.Clear();

        helix1.transform.position = startHelixPos;
    }

    public void CreateHelix()
    {

        // Fresh lists replace the old ones, so any clones not already removed by Reset are no
        // longer tracked here.
        DNAGameObjectList = new List<GameObject>();
        DNA = new List<DNAPairGeneratorClass>();

        for (int i = 0; i < DNAPairs; ++i)
        {
            DNA.Add(new DNAPairGeneratorClass());
        }

        helix1.transform.position = startHelixPos;


        foreach (var dnaPair in DNA)
        {
            // Adds two characters per pair, bottom letter first, which matches the bottom-then-top
            // order of DNAGameObjectList; 12 pairs give 24 characters.
            DNASequence += dnaPair.Letter02.ToString();
            DNASequence += dnaPair.Letter01.ToString();
        }


        // Example: width 6 at x 0 gives bottomLeft.x = 0 - (3 - 0.5) = -2.5, so with 0.5 steps 12
        // pairs run from -2.5 to 3.0.
        HelixWidth = helix1.GetComponent<Renderer>().bounds.size.x;
        bottomLeft = helix1.transform.position;
        bottomLeft.x -= (HelixWidth / 2) - 0.5f;
        X = bottomLeft.x;
        topLeft = bottomLeft;
        StartCoroutine(AnimatePairs());
    }

    public void UpdateDNA()
    {
        // Scrolling happens only once letterCounter is above 1 or the sequence is done; reaching
        // the target sets letterCounter back to 0, which pauses scrolling again.
        if (gameObject.GetComponent<CompareLetterAndCode>().letterCounter > 1 || doneSequence)
        {
            // An iterator equal to Count means every element has been passed; returning here also
            // keeps the list index below in range.
            if (GetComponent<CompareLetterAndCode>().iterator == gameObject.GetComponent<DNAStringClass>().DNAGameObjectList.Count)
                return;


            // Moves 5 units per second to the left, about 0.083 per frame at 60 fps.
            Vector2 move = new Vector2(-5.0f, 0.0f) * Time.deltaTime;
            // Distance is measured again each frame after the earlier moves, so the check below
            // compares the distance moved so far with the gap that remains, not with the starting
            // gap.
            float distance = (Vector2.Distance(Indicator.transform.position,
                DNAGameObjectList[GetComponent<CompareLetterAndCode>().iterator].transform.position)) * -1.0f;

            timer2 += Time.deltaTime;

            helix1.transform.Translate(move, Space.World);
            totalDistMoved += move.x;

            if (Mathf.Abs(totalDistMoved) > Mathf.Abs(distance))
            {
                timer = 0.0f;
                timer2 = 0.0f;

                distance = 0.0f;
                totalDistMoved = 0.0f;
                move = new Vector3(0.0f, 0.0f, 0.0f);
                gameObject.GetComponent<CompareLetterAndCode>().letterCounter = 0;
            }
        }

        timer += Time.deltaTime;
    }

    /// <summary>
    /// Each pair waits 1 s, shows its large sprites, waits 1 s more (plus 0.2 s when the bottom
    /// letter is 'A'), then clones; 12 pairs therefore take at least 24 s, plus 2 s at the end.
    /// </summary>
    IEnumerator AnimatePairs()
    {
        foreach (var pair in DNA)
        {
            yield return new WaitForSeconds(1.0f);
            topDNA.GetComponent<Image>().sprite = pair.Letter01Sprite;
            topDNA.transform.position = startingTopDNAPos.position;

            bottomDNA.GetComponent<Image>().sprite = pair.Letter02Sprite;
            bottomDNA.transform.position = startingBottomDNAPos.position;

            yield return new WaitForSeconds(1.0f);
            if (pair.Letter02 == 'A')
                yield return new WaitForSeconds(0.2f);

            bottomDNA.transform.position = startingSmallBottomDNAPos.position;
            topDNA.transform.position = startingSmallTopDNAPos.position;

            // Clones copy the current sprite, then are parented to the helix so that UpdateDNA's
            // translation carries them along; their positions are set again after the rotation.
            GameObject bottomClone = Instantiate(bottomDNA, bottomLeft, Quaternion.identity);
            bottomClone.transform.parent = helix1.transform;
            GameObject topClone = Instantiate(topDNA, topLeft, Quaternion.identity);
            topClone.transform.parent = helix1.transform;
            bottomClone.transform.Rotate(0.0f, 0.0f, -90.0f, Space.Self);
            topClone.transform.Rotate(0.0f, 0.0f, 90.0f, Space.Self);
            bottomClone.transform.position = bottomLeft;
            topClone.transform.position = topLeft;
            // Both cursors move 0.5 units to the right so the next pair sits beside this one.
            bottomLeft.x += 0.5f;
            topLeft.x += 0.5f;
            DNAGameObjectList.Add(bottomClone);
            DNAGameObjectList.Add(topClone);
        }

        foreach (GameObject dnaImage in DNAGameObjectList)
            dnaImage.transform.position = new Vector3(dnaImage.transform.position.x, dnaImage.transform.position.y,
                                            0.0f);

        yield return new WaitForSeconds(2.0f);
        doneForeach = true;
        yield break;
    }

}
