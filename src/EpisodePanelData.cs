/*
 * Sets up one episode entry: a number-based title and a matching image on both the active and
 * inactive panels, and switching between them when the episode unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class EpisodePanelData : MonoBehaviour {

    public UnityEngine.UI.Text Title;
    public GameObject ActivePanel;
    public GameObject InActivePanel;
    public int EpiNum;
    public Sprite[] _EpisodeImages;
    public Image ActiveImage;
    public Image InactiveImage;
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// i is 1-based: initialize(1) uses _EpisodeImages[0], and i of 0 or above the array length
    /// throws.
    /// </summary>
    public void initialize(int i)
    {
        EpiNum = i;
        Title.text = "章节 " + i;
        ActiveImage.sprite= _EpisodeImages[i - 1];
        InactiveImage.sprite = _EpisodeImages[i - 1];

    }
    public void UnlockEpisode()
    {
        InActivePanel.SetActive(false);
        ActivePanel.SetActive(true);

    }
}
