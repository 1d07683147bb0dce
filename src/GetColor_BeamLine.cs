/*
 * Copies the root BeamParam into this BeamLine at start, with StartSize half of Scale; without a
 * BeamParam nothing changes.
 */
using UnityEngine;

public class GetColor_BeamLine : MonoBehaviour {
	void Start () 
	{
		BeamParam bp=transform.root.GetComponent<BeamParam>();
	
		if(bp==null)
			return;
		
		BeamLine bl=gameObject.GetComponent<BeamLine>();
		
		bl.BeamColor=bp.BeamColor;
		
		bl.StartSize=bp.Scale*0.5f;
		
		bl.AnimationSpd=bp.AnimationSpd;
		
		bl.MaxLength=bp.MaxLength;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
