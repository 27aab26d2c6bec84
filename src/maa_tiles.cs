/*
 * Builds a level's walls from Resources prefabs at startup: a row of "maa" floor tiles near x = 0,
 * a column of "maa2" pieces rising at each end of the row, a top row joining the columns, and a
 * "PelinReuna" block outside each side. Start measures the floor tile and lays the row, then calls
 * the three drawing methods in order, because each one reads the positions that the previous step
 * stores in the shared fields.
 */
using UnityEngine;

public class maa_tiles : MonoBehaviour {
	
	public int laatatlkm = 1;			//ensimmäisessä tasossa pelkkä lattia
	public int korkeus = 15;
	
	private float leveys;
	private float laatta_korkeus;
	private Vector3 laatta1_paikka;
	private Vector3 laatta2_paikka;
	private float leveys_2;
	
	void Start () {
		GameObject eka = new GameObject();
		eka = Resources.Load("maa") as GameObject;
		leveys = Mathf.Abs(eka.renderer.bounds.max.x - eka.renderer.bounds.min.x);
        laatta_korkeus = Mathf.Abs(eka.renderer.bounds.max.y - eka.renderer.bounds.min.y);
		
		// Integer division truncates toward zero, so with laatatlkm = 5, 5/-2 is -2 and the row
		// starts two widths left of zero.
		float x_alkuarvo = (laatatlkm/-2) * leveys;
		laatta1_paikka = new Vector3(x_alkuarvo+leveys,eka.transform.position.y, 0.0f);
		
		// Only laatatlkm-1 copies are made; with laatatlkm = 1 none are, and laatta2_paikka keeps
		// its default zero vector.
		for (int i=0; i<(laatatlkm-1);i++) {
			GameObject maa = Instantiate(eka) as GameObject;
			maa.transform.position = new Vector3(x_alkuarvo+leveys, eka.transform.position.y, 0.0f);
			if (i==(laatatlkm-2)) {				//viimein tallentuu laatan paikka
				laatta2_paikka = maa.transform.position;
			}
			x_alkuarvo += leveys;
		}
		
		piirraSivuReunat();
		piirraYlaReuna();
		piirraPelinReunat();
        
	}
	
	//piirtää laatan ALA-sivut sekä taustalle että ylöspäin
	private void piirraSivuReunat(){
		GameObject maa = Resources.Load("maa2") as GameObject;
		float sivu = Mathf.Abs(maa.renderer.bounds.max.y - maa.renderer.bounds.min.y);
		leveys_2 = sivu;
		// Centres the narrower side piece on the first floor position and starts it one floor-tile
		// height higher.
		Vector3 paikka = new Vector3(laatta1_paikka.x-0.5f*(leveys-sivu), laatta1_paikka.y + laatta_korkeus, 0.0f);	//piirretään maa YLÖSpäin
		maa = Instantiate(maa, paikka, Quaternion.identity) as GameObject;
		
		for (int i=0; i<korkeus; i++) {
			GameObject maa2 = Instantiate(maa) as GameObject;
			maa2.transform.position = paikka + new Vector3(0, sivu, 0);
			if (i==korkeus-1) {											//viimein tallentuu laatan paikka
				laatta1_paikka = maa2.transform.position;
			}
			// Each piece rises by 0.99 of the floor tile's height, not the side piece's.
			sivu += laatta_korkeus*0.99f;
		}
		
		sivu = Mathf.Abs(maa.renderer.bounds.max.y - maa.renderer.bounds.min.y);	//laatta taustalle
		float sivu2 = Mathf.Abs(maa.renderer.bounds.max.y - maa.renderer.bounds.min.y);
		// The far column has korkeus+1 pieces, set right of laatta2_paikka by half the width
		// difference.
		for (int j=0; j<(korkeus+1); j++) {
			GameObject maa2 = Instantiate(maa) as GameObject;
			maa2.transform.position = (new Vector3(laatta2_paikka.x+0.5f*(leveys-sivu2),
				laatta2_paikka.y,0.0f))+new Vector3(0,sivu,0);
			sivu += laatta_korkeus*0.99f;
			}
	}
	
	//piirretään laatan päälaitaan reunaa
	private void piirraYlaReuna(){
		GameObject maa = Resources.Load("maa2") as GameObject;
		float sivu = Mathf.Abs(maa.renderer.bounds.max.y - maa.renderer.bounds.min.y);
		float sivu2 = Mathf.Abs(maa.renderer.bounds.max.y - maa.renderer.bounds.min.y);
		Vector3 paikka = laatta1_paikka;
		maa = Instantiate(maa, paikka, Quaternion.identity) as GameObject;
		// The side piece's height is the horizontal step: a span of 10 with sivu2 = 1 runs i from
		// 0 to 9.
		for (int i=0; i<((laatta2_paikka.x-laatta1_paikka.x)/sivu2-0.5); i++) {
			GameObject maa2 =Instantiate(maa) as GameObject;
			maa2.transform.position = new Vector3(laatta1_paikka.x+sivu,laatta1_paikka.y,0.0f);
			sivu += sivu2;
		}
	}
	
	//lisätään palikat ulko- ja sisäpuolen reunoille
	private void piirraPelinReunat(){
	
		GameObject reunapalikka =(GameObject) Instantiate(Resources.Load("PelinReuna"));
		float reunanLeveys = reunapalikka.renderer.bounds.size.x;
		float varak = 1.0f;
		reunapalikka.transform.position = new Vector2(laatta1_paikka.x-reunanLeveys/2.0f-varak, transform.position.y);
		
		GameObject reunapalikka2 =(GameObject) Instantiate(Resources.Load("PelinReuna"));
		// The right gap is 0.95 of leveys_2, the side piece height, instead of the fixed margin.
		reunapalikka2.transform.position = new Vector2(laatta2_paikka.x+reunanLeveys/2.0f+0.95f*leveys_2, transform.position.y);
		
	}
	
	public float getLaatat(){
		return laatatlkm;
	}
	
	public float getSivu(){
		return leveys;
	}
	
}
