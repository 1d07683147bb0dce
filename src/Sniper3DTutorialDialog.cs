/*
 * Each time the dialog is enabled, clears its text and types DescriptionText into it through
 * Constants.TextTyper; disabling it stops the typing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sniper3DTutorialDialog : MonoBehaviour
{
    public string DescriptionText;
    public int CharacterPerLine;
    public Text DescriptionTextMesh;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
		// Without a text target nothing is typed.
		if (DescriptionTextMesh) {
			DescriptionTextMesh.text = string.Empty;
			Constants.TextTyper (this, DescriptionText, DescriptionTextMesh, 0.05f, 0.1f);
		}
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {
        Constants.StopTextTyper(this);
    }
}
