using UnityEngine;

public class S7_EX : MonoBehaviour {
public Animator ANI;
void Start () {
	ANI = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// normalizedTime above 0.9 is near the end of the first play-through; the object removes
		// itself there.
		if (ANI.GetCurrentAnimatorStateInfo (0).normalizedTime > 0.9f) {
			Destroy (gameObject);
		}
	}
}
