using UnityEngine;
using System.Collections.Generic;

public class UpgradeDataList : MonoBehaviour {
    /// <summary>
    /// Nothing here assigns the list; its entries come from serialized data or other code.
    /// </summary>
    public List<UpgradeData> list;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
