/*
 * Shows the strength bar and its background only while the two rings are more than 2 apart along
 * z, checked every frame; otherwise it hides both.
 */
using UnityEngine;

public class StrengthBar : MonoBehaviour
{
    // this script controlls the graphical indication for strength

    [SerializeField] private GameObject m_ProgressBar;
    [SerializeField] private GameObject m_ProgressBarBg;

    [SerializeField] private Transform m_RightRing;
    [SerializeField] private Transform m_LeftRing;

    private float progress;

    private Renderer pbar;
    private Renderer pbarbg;


    void Start ()
    {
        pbar = m_ProgressBar.GetComponent<Renderer>();
        pbarbg = m_ProgressBarBg.GetComponent<Renderer>();
	}
	
	void Update ()
    {
		if(ZDistanceBtwnHands() > 2f) { showBar(); }
        else {hideBar(); }
	}

    private void hideBar()
    {
        m_ProgressBar.SetActive(false);
        m_ProgressBarBg.SetActive(false);
    }

    private void showBar()
    {
        m_ProgressBar.SetActive(true);
        m_ProgressBarBg.SetActive(true);
    }

    /// <summary>
    /// Only the z axis counts, so rings at z 0.5 and −1.8 are 2.3 apart and show the bar.
    /// </summary>
    private float ZDistanceBtwnHands()
    {
        return Mathf.Abs(m_LeftRing.position.z - m_RightRing.position.z);
    }
}
