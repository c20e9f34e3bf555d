/*
 * Tints the required Image once on start with the color parsed from the generated MemmoryGameColor
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MBFeatureText : MonoBehaviour
{

	void Start () {
		Color t;
		ColorUtility.TryParseHtmlString (generated_reskinData.MemmoryGameColor, out t);
		GetComponent<Image>().color = t;
	}
	
	void Update () {
		
	}
}
