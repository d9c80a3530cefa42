/*
 * Fetches a JSON clip list, builds a row of teaser panels from it, and plays the selected clip as
 * a flat or 360 video. Loading is a chain: each image download finishes, then starts the next
 * teaser. So the shared count field always names the teaser being filled, and PlayVideo runs only
 * after the last one. The menu scrolls along x by Offset per clip, and only the current teaser and
 * its two neighbours stay active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Video;
using DG.Tweening;

public class VideoLoaderPlayer : MonoBehaviour
{
    public string baseURL=string.Empty;
    private JsonData entrys = null;
    private string[] files;
    private string pathPreFix;

    public int maxClips;
    /// <summary>
    /// Index of the teaser being built. It only goes up, in LoadImage.
    /// </summary>
    private int count = 0;

    public GameObject ColorCube;
    private GameObject[] gameObj;
    private Texture2D[] textList;
    public GameObject TeaserObj;
    public GameObject[] AllTeasers;
    public Vector3 TeaserPosition;
    public float Offset;
    public int curPos;
    public GameObject LeftArrow, RightArrow;
    public string lastClip;
    
    public VideoPlayer myPlayer;
    public GameObject Environment;
    public VideoPlayer myPlayer360;
    public GameObject Sphere;

    void Start()
    {
        // This is sized to the requested maximum first, and LoadJSON may shrink it to the real
        // entry count.
        AllTeasers = new GameObject[maxClips];

        string url = "http://clips-cdn.example/clips.json";
        WWW www = new WWW(url);
        StartCoroutine(LoadJSON(www));
    }

    IEnumerator LoadJSON(WWW www)
    {
        yield return (www);

        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);

            entrys = JsonMapper.ToObject(www.text);

            // If the list has more entries than maxClips, maxClips stays as the cap and only the
            // first maxClips entries are shown.
            if (entrys["result"].Count <= maxClips)
            {
                maxClips = entrys["result"].Count;
                textList = new Texture2D[maxClips];
                System.Array.Resize(ref AllTeasers, maxClips);
                Debug.Log("Entries received: " + maxClips.ToString());
            }

            CreateAndLoadTeaser();

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    void CreateAndLoadTeaser()
    {
        if (count < maxClips)
        {
            // Each teaser sits Offset further along x. For example, with Offset 2 the fourth
            // teaser (count 3) is at TeaserPosition + (6,0,0).
            Vector3 thisPos = TeaserPosition + new Vector3(Offset * count, 0, 0);
            AllTeasers[count] = Instantiate(TeaserObj, thisPos, Quaternion.identity);
            AllTeasers[count].transform.parent = this.transform;
            AllTeasers[count].transform.localPosition = thisPos;
            AllTeasers[count].GetComponent<Teaser>().count = count;
            // Only teasers within one step of curPos start active, matching what ShowHideteaser
            // enforces later.
            if (count < curPos -1 || count > curPos+1)
            {
                AllTeasers[count].SetActive(false);
            }
            RightArrow.SetActive(false);

            AllTeasers[count].transform.Find("Canvas/TextTitle").GetComponent<Text>().text = entrys["result"][count]["title"].ToString();
            print(entrys["result"][count]["title"].ToString());

            // The 360 icon stays visible for every type except "flat".
            if (entrys["result"][count]["type"].ToString() == "flat")
            {
                AllTeasers[count].transform.Find("Canvas/360Icon").gameObject.SetActive(false);
            }

            string url = baseURL + entrys["result"][count]["imagepath"].ToString();
            print(url);
            WWW www2 = new WWW(url);
            StartCoroutine(LoadImage(www2));
        }
        else
        {
            // Once all teasers are built, the clip at curPos starts playing automatically.
            PlayVideo();
        }
    }

    IEnumerator LoadImage(WWW imageurl)
    {
        yield return imageurl;
        
        // LoadImage writes into AllTeasers[count], so count must not change until the download has
        // finished.
        Texture2D texTmp = new Texture2D(1024, 1024, TextureFormat.DXT1, false);
        texTmp.filterMode = FilterMode.Trilinear;
        texTmp.mipMapBias = 5;
        
        imageurl.LoadImageIntoTexture(texTmp);
        AllTeasers[count].transform.Find("Image").GetComponent<Renderer>().material.SetTexture("_MainTex", texTmp);
        count++;
        // This is a recursive step to the next teaser, and it ends in PlayVideo once count reaches
        // maxClips.
        CreateAndLoadTeaser();
    }

    //This is for when the gaze actively stares at a menu, and will match whatever position its in, rather than assume above/below
    public void MoveByGaze(int pos)
    {
        curPos = pos;
        // The menu slides the opposite way to curPos. For example, with Offset 3 and curPos 2 it
        // tweens to x = -6 over one second.
        transform.DOMoveX(Offset * -(curPos), 1, false);
        ShowHideteaser();
        CheckArrow();
    }

    //This is for when the user is manuvering the menu 
    public void MoveMenu(string dir)
    {
        print("move");
        // "left" advances to the next clip and "right" goes back, clamped to 0 through maxClips-1.
        // Any other string leaves curPos unchanged but still re-runs the tween and visibility.
        if (dir == "left" && curPos < maxClips - 1)
        {
            curPos++;
        }
        else if(dir == "right" && curPos > 0)
        {
            curPos--;
        }
        transform.DOMoveX(Offset*-(curPos),1,false);
        ShowHideteaser();
        CheckArrow();
    }

    private void ShowHideteaser()
    {
        for (int i = 0; i < AllTeasers.Length; i++)
        {
            // At most three teasers are active: curPos-1, curPos and curPos+1.
            if (i < curPos - 1 || i > curPos + 1)
            {
                AllTeasers[i].SetActive(false);
            }
            else
            {
                AllTeasers[i].SetActive(true);
            }
        }
    }

    private void CheckArrow()
    {
        // The right arrow hides at the first clip and the left arrow hides at the last, matching
        // MoveMenu's direction mapping.
        if (curPos == 0)
        {
            RightArrow.SetActive(false);
        }
        else
        {
            RightArrow.SetActive(true);
        }

        if (curPos == AllTeasers.Length - 1)
        {
            LeftArrow.SetActive(false);
        }
        else
        {
            LeftArrow.SetActive(true);
        }
    }

    public void PlayVideo()
    {
        // Both players are stopped first. A type other than "flat" or "360" therefore leaves
        // nothing playing.
        myPlayer.Stop();
        myPlayer360.Stop();

        if (entrys["result"][curPos]["type"].ToString() == ("flat"))
        {
            Environment.SetActive(true);
            Sphere.SetActive(false);

            StartCoroutine(PlaybackFlatVideo());
        }
        else if(entrys["result"][curPos]["type"].ToString() == ("360"))
        {
            Environment.SetActive(false);
            Sphere.SetActive(true);

            StartCoroutine(Playback360Video());
        
        }

    }

    IEnumerator PlaybackFlatVideo()
    {
        myPlayer.url = baseURL + entrys["result"][curPos]["mediapath"].ToString();

        myPlayer.Prepare();
        //Wait until video is prepared
        while (!myPlayer.isPrepared)
        {
            Debug.Log("Preparing Video");
            yield return null;
        }
        Debug.Log("Done Preparing Video");

        myPlayer.Play();
    }

    /// <summary>
    /// This is the same prepare-then-play sequence as the flat path, but on the 360 player, whose
    /// sphere PlayVideo has just shown.
    /// </summary>
    IEnumerator Playback360Video()
    {
        myPlayer360.url = baseURL + entrys["result"][curPos]["mediapath"].ToString();
        print(myPlayer360.url);

        myPlayer360.Prepare();
        //Wait until video is prepared
        while (!myPlayer360.isPrepared)
        {
            Debug.Log("Preparing 360 Video");
            yield return null;
        }
        Debug.Log("Done Preparing 360 Video");

        myPlayer360.Play(); 
        
    }
}
