/*
 * One purchasable tier of a shop upgrade. Avaliable shows or hides the whole segment, and Lighted
 * marks it as bought. Both setters copy their value onto pairSegment. Lighting an unavailable
 * segment makes it available first, and making a segment unavailable also unlights it.
 */
using UnityEngine;

public class s_Shop_Segment : MonoBehaviour {
	public GameObject[] showList;
	public GameObject[] hideList;
	public s_Shop_Segment pairSegment;
	public GameObject fxObj;
	public GameObject gsObj;
	public GameObject lightedObj;

	public int price = 1;

	private bool avaliable = false;
	private bool lighted = false;

	public bool Avaliable{
		set{
			avaliable = value;

			fxObj.SetActive(avaliable);
			if(avaliable){
				fxObj.SetActive(!Lighted);
			}else{
				Lighted = false;
			}
			if( pairSegment != null ){
				pairSegment.Avaliable = Avaliable;
			}
			gsObj.SetActive(avaliable);
			fxObj.SetActive(false);

			gameObject.SetActive(avaliable);
		}
		get{ return avaliable;}
	}

	public bool Lighted{
		set{
			lighted = value;
			lightedObj.SetActive(lighted);
			if(lighted ){
				if(Avaliable ){
					fxObj.SetActive(false);
				}else{
					Avaliable = true;
				}
			}else{
				if(Avaliable ){
					fxObj.SetActive(true);
				}
			}
			if( pairSegment != null ){
				pairSegment.Lighted = Lighted;
			}
		}
		get{ return lighted;}
	}
}
