/*
 * Keeps a saved sound on/off setting and plays UI and battle effect sounds through this object's
 * AudioSource, while background music plays on the camera's AudioSource. Start reads the "Sound"
 * preference, applies mute and listener state, preloads some music clips in the Main scene and
 * starts the camera track. Music stops and changes set a flag and start the SoundUpData coroutine.
 * That loop fades the camera volume down and, for a change, swaps the clip and restores the volume
 * captured in Start. Other code reads the on/off state through GlobalParam.audioFlg.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {
  
  /// <summary>
  /// Indexed by music type, so valid types are 0 to 7; slot n holds the Resources clip "BGM-n",
  /// loaded either in Start or on first use in BGMChange.
  /// </summary>
  public AudioClip[] BGM = new AudioClip[8];
  private UISprite splite;
  public AudioClip[] audioSoce;
  public AudioClip[] effectAudioSoce;
  public GameObject mainCamera;
  public GameObject soundButton;

  private AudioListener lisner;
  public AudioSource mainCameraAudio;
  private AudioSource audio;
  private bool bgmChangeFlg = false;
  private bool bgmStopFlg = false;
  private int bgmType = -1;

  /// <summary>
  /// Captured once in Start from the camera source, this is the level music returns to after every
  /// fade.
  /// </summary>
  private float vol = 0f;
  private float fadeSpeed = 1f;

  /// <summary>
  /// Holds the index most recently played, or -1 once the 0.05 second Invoke has cleared it.
  /// </summary>
  private int lastPlayAudiNum = -1;  
  private int lastPlayEffectAudiNum = -1;  

  void Start () {
    lisner = mainCamera.GetComponent<AudioListener>();
    audio = gameObject.GetComponent<AudioSource>();
    vol = mainCameraAudio.volume;

    // Any stored value other than "On" is treated as off.
    if (PlayerPrefs.HasKey ("Sound")) {
      if(PlayerPrefs.GetString("Sound") == "On"){
        GlobalParam.audioFlg = true; 
        audio.mute = false;
        mainCameraAudio.mute = false;
        
        if (soundButton != null && soundButton.activeSelf == true) {
          UIButton buttonSprite = soundButton.GetComponentInChildren<UIButton>();
          if (buttonSprite != null) {
            buttonSprite.normalSprite = "Buttons_Sound";
          }
        }
      }
      else{
        GlobalParam.audioFlg = false;
        audio.mute = true;
        mainCameraAudio.mute = true;
        lisner.enabled = false;
        
        if (soundButton != null && soundButton.activeSelf == true) {
          UIButton buttonSprite = soundButton.GetComponentInChildren<UIButton>();
          if (buttonSprite != null) {
            buttonSprite.normalSprite = "Buttons_Mute";
          }
        }
      }
    }
    else{
      // With no saved key, sound defaults to on and that choice is written to PlayerPrefs.
      PlayerPrefs.SetString("Sound", "On");
      GlobalParam.audioFlg = true; 
      audio.mute = false;
      mainCameraAudio.mute = false;
      lisner.enabled = true;
    }
    
    // Only the Main scene preloads clips, and which ones depends on whether PraimalyDungeon is
    // above 0; any other type is loaded when first requested.
    if (Application.loadedLevelName == ("Main")) {
      if (PlayerPrefs.GetInt("PraimalyDungeon") > 0) {        
        BGM[5] = Resources.Load("BGM-5") as AudioClip;
        BGM[6] = Resources.Load("BGM-6") as AudioClip;
        BGM[2] = Resources.Load("BGM-2") as AudioClip;
        BGM[1] = Resources.Load("BGM-1") as AudioClip;
      } else {
        BGM[0] = Resources.Load("BGM-0") as AudioClip;
        BGM[1] = Resources.Load("BGM-1") as AudioClip;
        BGM[2] = Resources.Load("BGM-2") as AudioClip;
      }
    }

    mainCamera.GetComponent<AudioSource> ().Play ();
  }
  
  IEnumerator SoundUpData () {
    while (true) {
      if (bgmStopFlg == true) {
        // Each step, roughly every 0.01 seconds, removes deltaTime times fadeSpeed; at volume 0.5
        // with deltaTime 0.02 the fade takes 25 steps.
        float fadeDim = Mathf.Clamp01(Time.deltaTime * fadeSpeed); 
        mainCameraAudio.volume -= fadeDim;
        if (mainCameraAudio.volume <= 0) {
          bgmStopFlg = false;
          // Stopping by name ends every SoundUpData running on this component, which works because
          // each start also uses the name string.
          StopCoroutine ("SoundUpData"); 
        }
      }
      if (bgmChangeFlg == true) { 
        BGMChange ();
      }
      yield return  new WaitForSeconds (0.01f);
    }
  }

  public void SoundSwich () {
    if(GlobalParam.audioFlg){
      GlobalParam.audioFlg = false; 
      audio.mute = true;
      mainCameraAudio.mute = true;
      lisner.enabled = false;
      PlayerPrefs.SetString("Sound", "Off");
      soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Mute";
    }
    else{
      GlobalParam.audioFlg = true; 
      audio.mute = false;
      mainCameraAudio.mute = false;
      lisner.enabled = true;
      PlayerPrefs.SetString("Sound", "On");
      soundButton.GetComponentInChildren<UIButton>().normalSprite = "Buttons_Sound";
    }       
  }

  public void SoundPlay (int audioNum) {
    if (GlobalParam.audioFlg) {
      // A second request for the same index within 0.05 seconds is dropped, while a different
      // index plays at once.
      if (lastPlayAudiNum != audioNum) {
        lastPlayAudiNum = audioNum;
        audio.PlayOneShot (audioSoce[audioNum]);
        Invoke("SoundPlayFlgDown", 0.05f);
      }
    }
  }

  private void SoundPlayFlgDown () {
    lastPlayAudiNum = -1;
  }

  public void EffectSoundPlay (int audioNum) {
    // Effect sounds also require the battle plate render flag, not just sound being on.
    if (GlobalParam.audioFlg && GlobalParam.isBattlePlateRenderFlg) {
      if (lastPlayEffectAudiNum != audioNum) {
        lastPlayEffectAudiNum = audioNum;
        audio.PlayOneShot (effectAudioSoce[audioNum]);
        Invoke("EffectSoundPlayFlgDown", 0.05f);
      }
    }
  }
  
  private void EffectSoundPlayFlgDown () {
    lastPlayEffectAudiNum = -1;
  }
  
  public void BGMController (bool swich) {
    if (swich) {
      // A finished stop fade leaves the volume at 0, so the volume captured in Start comes back.
      mainCameraAudio.volume = vol;
      mainCameraAudio.Play ();
    } else {
      // The fade advances only while SoundUpData is running, so it is started as CallBGMStop does.
      CallBGMStop ();
    }
  }
  
  /// <summary>
  /// Starts or stops the music at once, with no fade and no volume restore.
  /// </summary>
  public void BGMPlayer(bool swich){
    if (swich) {
      mainCameraAudio.Play ();
    } else {
      mainCameraAudio.Stop ();
    }
  }

  void BGMChange () {
    float dim = Mathf.Clamp01(Time.deltaTime * fadeSpeed);
    mainCameraAudio.volume -= dim;
    if (mainCameraAudio.volume <= 0) {
      // bgmType must be between 0 and 7, or the array access throws.
      if (BGM[bgmType] == null) {
        BGM [bgmType] = Resources.Load ("BGM-" + bgmType) as AudioClip;
      }
      mainCameraAudio.clip = BGM [bgmType];
      mainCameraAudio.volume = vol;
      mainCameraAudio.Play ();
      // This also ends any stop fade that was running in the same loop.
      StopCoroutine ("SoundUpData"); 
      bgmChangeFlg = false;
    }
  }

  public void CallBGMStop () {
    StartCoroutine ("SoundUpData"); 
    bgmStopFlg = true;
  }

  public void CallBGMChange (int _bgmType) {
    // bgmType starts at -1, so the first request always runs, and asking again for the current
    // type does nothing.
    if (bgmType != _bgmType) {
      StartCoroutine ("SoundUpData"); 
      bgmChangeFlg = true;
      bgmType = _bgmType;
    }
  }
}
