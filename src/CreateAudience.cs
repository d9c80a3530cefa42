/*
 * Fills a stand with copies of the Man prefab once at start, laid out as blocks of stepped rows
 * parented to this object.
 */
using UnityEngine;

public class CreateAudience : MonoBehaviour {

    public Transform Man;
    private Transform newMan;

    public int line = 16;
    public int blocks = 3;
    public float blockOffset = 10f;
    public int steps = 6;
    public float stepOffsetBack = 0.25f;
    public float stepOffsetUp = 0.25f;
    public float lineOffset = 0.1f;

    // Use this for initialization
    void Start () {
        Create();
    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Spawns blocks × steps × line copies, which is 3 × 6 × 16 = 288 with the defaults. Each local
    /// position adds blockOffset per block and lineOffset per seat on x, then moves back and up per
    /// step. For example, block 1, step 1, seat 2 gives x = 10 + 0.2 + 0.05 = 10.25, z = −0.25 and
    /// y = 0.25.
    /// </summary>
    void Create()
    {
        for (int block = 0; block < blocks; block++)
        {
            for (int step = 0; step < steps; step++)
            {
                for (int seat = 0; seat < line; seat++)
                {
                    newMan = Instantiate<Transform>(Man, transform.position, transform.rotation);
                    newMan.parent = gameObject.transform;
                    newMan.localPosition = Vector3.right * blockOffset * block;

                    // every second row is shifted by half a seat
                    if (step % 2 == 0)
                    {
                        newMan.localPosition += Vector3.right * lineOffset * seat;
                    }
                    else
                    {
                        newMan.localPosition += Vector3.right * lineOffset * seat + new Vector3(lineOffset / 2f, 0f, 0f);
                    }

                    newMan.localPosition += Vector3.back * stepOffsetBack * step;
                    newMan.localPosition += Vector3.up * stepOffsetUp * step;
                }
            }
        }
    }
}
