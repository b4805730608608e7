/*
 * Grows its object's x and y scale by 0.1 per frame until x has gained 2, about twenty frames,
 * then destroys the object.
 */
using UnityEngine;

public class Pain_Scr : MonoBehaviour {
	
	Vector3 _scale;
	
	void Start () {
		_scale = transform.localScale;
	}
	
	void Update () {
		if(transform.localScale.x < _scale.x + 2){
			transform.localScale = new Vector3(transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, transform.localScale.z);
		}else{
			Destroy(gameObject);
		}
	}
}
