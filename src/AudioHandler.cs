/*
 * Plays game sound effects as one-shots, so several can overlap. Each public method picks a fixed
 * slot of the _audio clip array and plays it on the AudioSource of this GameObject. RunSound alone
 * goes through the separate _runSound source. Slots up to 14 are read, so the array set in the
 * Inspector needs at least fifteen clips.
 */
using UnityEngine;
/// <summary>
/// audio handler.オーディオハンドラのスクリプト
/// </summary>
public class AudioHandler : MonoBehaviour {

    public AudioSource _runSound;


		//declare the audio array.サウンドの配列を宣言
	public AudioClip[] _audio = new AudioClip[2];

	//collectcoin sound.コインを集めた時の音
	public void CollectCoinSound(){

			GetComponent<AudioSource>().PlayOneShot (_audio[0]);
	
    }
	
	//power up sound.パワーアップ時の音
	public void PowerUpSound(){
		
			GetComponent<AudioSource>().PlayOneShot (_audio[1]);
		
	}
	
	//jump sound.ジャンプ時の音
	public void JumpSound(){
		
			GetComponent<AudioSource>().PlayOneShot (_audio[2]);
		
	}
	//左移動時の音
    public void LeftMoveSound()
    {
        GetComponent<AudioSource>().PlayOneShot(_audio[3]);
    }

    public void NewRecord()
    {
        GetComponent<AudioSource>().PlayOneShot(_audio[4]);
    }
	
	//king kill sound.死亡時の音
	public void PlayerKill(){		

        // Random.Range with integer arguments excludes the maximum, so rand is 0 or 1, an even
        // choice between two death clips.
        int rand = Random.Range(0, 2);

        switch (rand)
        {
            case 0:
                GetComponent<AudioSource>().PlayOneShot(_audio[10]);
                break;
            case 1:
                GetComponent<AudioSource>().PlayOneShot(_audio[5]);
                break;
        }

        // Clip 11 plays after either choice and layers over it.
        GetComponent<AudioSource>().PlayOneShot(_audio[11]);
		
	}
	//右移動時の音
	public void RightMove(){
		
			GetComponent<AudioSource>().PlayOneShot (_audio[6]);
		
	}
	//移動には入ったときの音
	public void Running(){
		
			GetComponent<AudioSource>().PlayOneShot (_audio[7]);
		
	}
	
	//Played when token appears.トークンが表示されたときの音
	public void TokenShow(){
		
			GetComponent<AudioSource>().PlayOneShot (_audio[8]);
		
	}

    public void DragonVoice()
    {
        GetComponent<AudioSource>().PlayOneShot(_audio[13]);
    }


    //zombieを倒した時の音
    public void ZombieKill()
    {

        GetComponent<AudioSource>().PlayOneShot(_audio[9]);
        GetComponent<AudioSource>().PlayOneShot(_audio[11]);
        GetComponent<AudioSource>().PlayOneShot(_audio[12]);
    }
	
	//一定時間ごとに加算される走行音
	public void RunSound(){
		
			// Plays on _runSound, which can be a different AudioSource from the one the other
			// methods use.
			_runSound.PlayOneShot(_audio[14]);
		
	}


	public void TitleSound(){

		GetComponent<AudioSource>().PlayOneShot(_audio[5]);
		
	}

	public void StopAudio(){
		
		GetComponent<AudioSource>().Stop();
		
	}
}
