using UnityEngine;
using UnityEngine.UI;

public class shakeScript : MonoBehaviour {
	Vector3 originalPosition;
	public AudioClip Error_lowMoney;
	float shakeAmt;	
    public Image ItemToShake;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShakeIt(){
		// A shake already running keeps its own rest position and repeat.
		if (IsInvoking ("StartShake"))
			return;
		// Rest position that StopShaking restores.
		originalPosition = ItemToShake.transform.localPosition;
		shakeAmt = 5.5f;
		// Jitters every 0.01 s for 0.3 s. Each step adds a random Y offset between -5.5 and 5.5,
		// and the offsets build up until the reset.
		InvokeRepeating ("StartShake", 0f, 0.01f);
		Invoke ("StopShaking", 0.30f);
	}

	void StartShake(){
		if (shakeAmt > 0){
			float amountDisplacement =  Random.value * shakeAmt *2 - shakeAmt;
			Vector3 temp = ItemToShake.transform.localPosition;
			temp.y += amountDisplacement;
			ItemToShake.transform.localPosition = temp;
		}
	}

	void StopShaking(){
		CancelInvoke("StartShake");
        ItemToShake.transform.localPosition = originalPosition;
	}

    public void Check_if_Can_Shake(){
        // Shakes only when the player cannot afford a revive. The price is multiplierForRevive ×
        // singlePlayerRevivalBasePrice, for example 2 × 50 = 100.
        if(Game.instance._currencyManager.getCurrentCurrency < Game.instance.multiplierForRevive *Game.instance._currencyManager.singlePlayerRevivalBasePrice )
		{
			ShakeIt();
			if(Game.instance.GetComponent<AudioResources>().sfx && GetComponent<AudioSource>()!=null)
				GetComponent<AudioSource>().PlayOneShot(Error_lowMoney);                           
		}
    }
}
