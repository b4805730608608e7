/*
 * Holds fifteen sound sources from its own game object and plays one of them when given an effect
 * name. Awake binds the fields by component order, so the sources must sit on the object in the
 * same order as the fields. PlayEffect then maps each name string to its field. Other scripts
 * reach it by finding the Audio_Effects object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioEffects_Scr : MonoBehaviour
{

    public AudioSource cameraRotate;
    public AudioSource gun;
    public AudioSource changeWeap;
    public AudioSource electro;
    public AudioSource explosion;
    public AudioSource gameWin;
    public AudioSource turretPlace;
    public AudioSource droneLift;
    public AudioSource playerHurt;
    public AudioSource gameState;
    public AudioSource run;


    public AudioSource zHit;
    public AudioSource rocket;
    public AudioSource assault;
    public AudioSource sniper;
    


    void Awake()
    {
        // Binding is purely positional: index 0 is the first AudioSource in the object's component
        // list, and fewer than fifteen sources throws at the first missing index.
        AudioSource[] myAudioList;
        myAudioList=this.GetComponents<AudioSource>();
        cameraRotate=myAudioList[0];
        gun=myAudioList[1];
        changeWeap=myAudioList[2];
        electro=myAudioList[3];
        explosion=myAudioList[4];
        gameWin=myAudioList[5];
        turretPlace=myAudioList[6];
        droneLift=myAudioList[7];
        playerHurt=myAudioList[8];
        gameState=myAudioList[9];
        run=myAudioList[10];
        zHit=myAudioList[11];
        rocket=myAudioList[12];
        assault=myAudioList[13];
        sniper = myAudioList[14];
    }

    static Dictionary<string, int> actions = new Dictionary<string, int>() {
      {"CameraRotate", 0},
      {"Gun", 1},
      {"ChangeWeap", 2},
      {"Electro", 3},
      {"Explosion", 4},
      {"GameWin", 5},
      {"TurretPlace", 6},
      {"DroneLift", 7},
      {"PlayerHurt",8},
      {"GameState",9},
      {"Run",10}
    };
    public void PlayEffect(string effectType)
    {
        // Names must match exactly, including the lowercase "zhit"; any other string falls through
        // and plays nothing.
        switch (effectType)
        {
            case "CameraRotate":
                cameraRotate.Play(); break;
            case "Gun":
                gun.Play(); break;
            case "ChangeWeap":
                changeWeap.Play(); break;
            case "Electro":
                electro.Play(); break;
            case "Explosion":
                explosion.Play(); break;
            case "GameWin":
                gameWin.Play(); break;
            case "TurretPlace":
                turretPlace.Play(); break;
            case "DroneLift":
			    // Unlike the others, a drone-lift request is ignored while that clip is still
			    // playing, so repeated calls do not restart it.
			    if(!droneLift.isPlaying){droneLift.Play();}
				break;
			case "PlayerHurt":
                playerHurt.Play(); break;
            case "GameState":
                gameState.Play(); break;
            case "Run":
                run.Play(); break;
            case "zhit":
                zHit.Play(); break;
            case "Rocket":
                rocket.Play(); break;
            case "Assault":
                assault.Play(); break;
            case "Sniper":
                sniper.Play(); break;
        }
    }

    /// <summary>
    /// Reports only whether the cameraRotate source is playing; the other sources are not checked.
    /// </summary>
    public bool isPlayingAudio()
    {
        if(cameraRotate.isPlaying){return true;}
        else{return false;}
    }




}
