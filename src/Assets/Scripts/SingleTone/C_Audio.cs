/*
 * Persistent audio singleton that loads the music tracks and sound clips from Resources once and
 * plays them through scene AudioSources found by name. Awake keeps the first instance alive across
 * scene loads, runs f_Init and starts the choose-level track, while later copies destroy
 * themselves. Static methods then route requests by channel: immediate one-shots on au_sound,
 * delayed and queued shots on au_sound2, helper shots on au_sound3, rate-limited repeats on
 * au_soundPeriod, and loops on two loop sources. Music changes go through a fade-out, swap and
 * fade-in coroutine guarded by _isWorkMusicCurva. Everything relies on mc_this and the static
 * sources, so nothing may be called before the first Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameData.Enumerators;

public class C_Audio: UnityEngine.MonoBehaviour 
{
	public static C_Audio mc_this;
	// звуки лечения, значение - индекс клипа в mmp_clip
	public enum EnumSoundFx
	{
		/// <summary>
		/// Renumbering slots in f_Init silently changes what these names play: 24 currently
		/// resolves to the Lion 1_Spricz clip and 34 to the Hippo 2_ScanerBol clip.
		/// </summary>
		eAnesthesia = 24,
		eDerma = 34
	}
	//
	public static AudioClip[] mmp_clip = new AudioClip[45];
	/// <summary>
	/// One track per scene. The dictionary is static and filled with Add, so f_Init must run only
	/// once per process, because Add throws on a key already present.
	/// </summary>
	public static Dictionary<GameScene, AudioClip> md_clipMusic = new Dictionary<GameScene, AudioClip>();
	private static AudioSource au_music;
	private static AudioSource au_sound, au_sound2, au_sound3, au_soundLoop, au_soundLoopVolume, au_soundPeriod, au_soundAnimal;
	//
	private static bool m_isFirstMusic = true;
	private static bool _isWorkMusicCurva = false;
	//
	private static int m_indexClip;
	/// <summary>
	/// State for the rate-limited channel: the clip slot, the minimum seconds between starts, and
	/// the Time.time of the last start (0 means none yet).
	/// </summary>
	private static float m_timePeriod, m_timePeriodSteck;
    //=========================================
    void Awake()
    {
		if(C_Audio.mc_this==null)
		{
			C_Audio.mc_this = this;
			GameObject.DontDestroyOnLoad(this.gameObject);
            // f_Init must come before the clip assignment below, which needs au_music and the
            // filled music dictionary.
            f_Init();
			au_music.clip = md_clipMusic [GameScene._1_CHOOSE_LEVEL];
			au_music.Play ();
		}
		else
		{
			GameObject.Destroy (this.gameObject);
		}
	}
    //=========================================
    private void f_Init()
	{
		// GameObject.Find only returns active objects, so each named source must exist and be
		// active when Awake runs; otherwise GetComponent is called on null.
		au_music = GameObject.Find("au_music").GetComponent<AudioSource>();
		au_sound = GameObject.Find("au_sound").GetComponent<AudioSource>();
		au_sound2 = GameObject.Find("au_sound2").GetComponent<AudioSource>();
        au_sound3 = GameObject.Find("au_sound3").GetComponent<AudioSource>();
		au_soundLoop = GameObject.Find("au_soundLoop").GetComponent<AudioSource>();
		au_soundLoopVolume = GameObject.Find("au_soundLoopVolume").GetComponent<AudioSource>();
		au_soundPeriod = GameObject.Find("au_soundPeriod").GetComponent<AudioSource>();
		//
		md_clipMusic.Add (GameScene._0_MAIN_MENU, Resources.Load<AudioClip>("Audio/Music/1_chooseLevel"));
		md_clipMusic.Add (GameScene._1_CHOOSE_LEVEL, Resources.Load<AudioClip>("Audio/Music/1_chooseLevel"));
        md_clipMusic.Add(GameScene.CROCODILE_SCENE, Resources.Load<AudioClip>("Audio/Music/2_MusicCroco"));
        md_clipMusic.Add(GameScene.LION_SCENE, Resources.Load<AudioClip>("Audio/Music/3_MusicLion"));
        md_clipMusic.Add(GameScene.HIPPO_SCENE, Resources.Load<AudioClip>("Audio/Music/4_MusicHippo"));
        md_clipMusic.Add(GameScene.GORILLA_SCENE, Resources.Load<AudioClip>("Audio/Music/5_MusicGorila"));
        //
        mmp_clip[0] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/0_selectAnimal");
		mmp_clip[1] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/1_DoorOpen");
		mmp_clip[2] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/2_DoorClose");
		mmp_clip[3] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/3_ChairUp");
		mmp_clip[4] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/4_ChairDown");
		mmp_clip[5] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/5_TableShow");
		mmp_clip[6] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/6_TableHide");
		mmp_clip[7] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/7_Helper");
		mmp_clip[8] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/8_Particle");
		mmp_clip[9] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/9_InstrumentDown");
		mmp_clip[10] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/10_InstrumentUp");
		mmp_clip[11] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/11_ButBack");
		mmp_clip[12] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/12_ToothBrush");
		mmp_clip[13] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/13_EffectFinish");
		mmp_clip[14] = Resources.Load<AudioClip>("Audio/Sounds/0_Common/");
		mmp_clip[15] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/0_MouthOpen");
		mmp_clip[16] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/1_SlunoOtsosAdd");
		mmp_clip[17] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/2_AirVsos");
		mmp_clip[18] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/3_Bormachine");
		mmp_clip[19] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/4_Laser");
		mmp_clip[20] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/5_Zond");
		mmp_clip[21] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/6_Plomba");
		mmp_clip[22] = Resources.Load<AudioClip>("Audio/Sounds/1_Croco/7_Kaif");
		mmp_clip[23] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/0_MouthOpen");
		mmp_clip[24] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/1_Spricz");
		mmp_clip[25] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/2_Kysachki");
		mmp_clip[26] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/3_Polishing");
		mmp_clip[27] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/4_Kaif");
		mmp_clip[28] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/5_MasShow");
		mmp_clip[29] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/6_LotokShow");
		mmp_clip[30] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/7_LotokHide");
		mmp_clip[31] = Resources.Load<AudioClip>("Audio/Sounds/2_Lion/");
		mmp_clip[32] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/0_MouthOpen");
		mmp_clip[33] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/1_Kaif");
		mmp_clip[34] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/2_ScanerBol");
		mmp_clip[35] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/3_RengenShow");
		mmp_clip[36] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/4_GnoyShow");
		mmp_clip[37] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/5_Sprey");
		mmp_clip[38] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/6_GnoyUsed");
		mmp_clip[39] = Resources.Load<AudioClip>("Audio/Sounds/3_Hippo/7_AirEffect");
		mmp_clip[40] = Resources.Load<AudioClip>("Audio/Sounds/4_Monkey/0_MouthOpen");
		mmp_clip[41] = Resources.Load<AudioClip>("Audio/Sounds/4_Monkey/1_Kaif");
		mmp_clip[42] = Resources.Load<AudioClip>("Audio/Sounds/4_Monkey/2_BraketOK");
		mmp_clip[43] = Resources.Load<AudioClip>("Audio/Sounds/Monkey/");
		mmp_clip[44] = Resources.Load<AudioClip>("Audio/Sounds/Monkey/");
	}
	//========================================================================================================================================================================
	public static void f_PlayMusic(GameScene _indexMusic)
	{
        // The first request after startup only clears the flag and returns, which leaves the track
        // started in Awake playing.
        if (m_isFirstMusic)
        {
            m_isFirstMusic = false;
            return;
        }

        // If no fade is running, start one now. Otherwise, stopping by name cancels any earlier
        // waiter, so when several requests arrive during one fade, only the last scene's track
        // plays afterwards.
        if (_isWorkMusicCurva == false)
        {
            mc_this.StartCoroutine("PlayMusic", _indexMusic);
        }
        else
        {
            mc_this.StopCoroutine("IsWorkMusicCurva");
            mc_this.StartCoroutine("IsWorkMusicCurva", _indexMusic);
        }
        
    }

    IEnumerator IsWorkMusicCurva(GameScene _indexMusic)
    {
        while (_isWorkMusicCurva == true)
            yield return null;

        mc_this.StartCoroutine("PlayMusic", _indexMusic);
    }

    /// <summary>
    /// Fades au_music from its current volume to silence at 0.61 per second (about 1.64 s), swaps
    /// in the scene's clip, waits 0.377 s, then fades back in at 0.89 per second (about 1.12 s).
    /// The volume read at the start is the target, so 0.8 goes 0.8 → 0 → 0.8, and step 0.5 gives
    /// 0.4.
    /// </summary>
    IEnumerator PlayMusic(GameScene _indexMusic)
	{
		_isWorkMusicCurva = true;
        //
        float _step = 1;
		float _volume = au_music.volume;
		while (_step>0) 
		{
			_step -= Time.deltaTime*0.61f;
			au_music.volume = _step*_volume;
            yield return null;
		}
		au_music.Stop ();
		au_music.clip = md_clipMusic [_indexMusic];
		au_music.Play ();
        //
        yield return new WaitForSeconds(0.377f);
        //
        _step = 0;
		while (_step<1) 
		{
			_step += Time.deltaTime*0.89f;
			au_music.volume = _step*_volume;
            yield return null;
        }
		// The last fade-in step can overshoot 1, so the original volume is set exactly.
		au_music.volume = _volume;
		//
		_isWorkMusicCurva = false;
	}
	//
	public static void f_PlayOneShot(int _index)
	{
		// PlayOneShot layers over whatever is already playing on au_sound rather than stopping it.
		au_sound.PlayOneShot (mmp_clip[_index]);
	}
	//
	public static void f_PlayOneShot(EnumSoundFx _sound)
	{
		f_PlayOneShot((int)_sound);
	}
	/// <summary>
	/// Both enums are cast straight to an mmp_clip slot, so their numeric values must line up with
	/// the indices loaded in f_Init.
	/// </summary>
	public static void f_PlayOneShot(AudioManager.SamplesName _sample)
	{
		f_PlayOneShot((int)_sample);
	}
	public static void f_PlayOneShot(Sounds _sound)
	{
		f_PlayOneShot((int)_sound);
	}
	//
	public static void f_PlayOneShot(int _index, float _wating)
	{
		// StartCoroutine by name passes a single argument, so the delay and the slot travel as a
		// boxed array: [0] is the float delay and [1] the int slot.
		mc_this.StartCoroutine ("PlayOne", new object[]{_wating, _index});
	}

	IEnumerator PlayOne(object[] _params)
	{
		yield return new WaitForSeconds ((float)_params [0]);

        // After the delay, this waits while au_sound2 is playing, so shots sent through this path
        // come out one after another instead of overlapping.
        while (au_sound2.isPlaying)
            yield return null;

        au_sound2.PlayOneShot (mmp_clip [(int)_params [1]]);
	}
    public static void f_PlayOneShotHelper()
    {
        // Always slot 8, on its own source, so it neither waits behind nor interrupts the other
        // one-shot channels.
        au_sound3.PlayOneShot(mmp_clip[8]);
    }
    //
    public static void f_SetPeriod(int _indexClip, float _period)
	{
		m_indexClip = _indexClip;
		m_timePeriod = _period;
		m_timePeriodSteck = 0;
		au_soundPeriod.clip = mmp_clip [m_indexClip];
	}
	/// <summary>
	/// Meant to be called repeatedly; it starts the clip only when more than the period has passed
	/// since the last start. With a period of 0.5 and a last start at 10.0, calls up to Time.time
	/// 10.5 do nothing, and the first call after that plays and records the new time.
	/// </summary>
	public static void f_PlayPeriod()
	{
		if (m_timePeriodSteck + m_timePeriod < Time.time) 
		{
			m_timePeriodSteck = Time.time;
			au_soundPeriod.Play ();
		}
	}
	public static void f_StopPeriod()
	{
		au_soundPeriod.Stop ();
		m_timePeriodSteck = 0;
	}
	//
	public static void f_PlayLoop(int _index)
	{
		au_soundLoop.clip = mmp_clip [_index];
		au_soundLoop.Play ();
	}
	public static void f_StopLoop()
	{
		au_soundLoop.Stop ();
	}
	//
	public static void f_SetLoopVolume(int _index, float _volume)
	{
		au_soundLoopVolume.volume = _volume;
		au_soundLoopVolume.clip = mmp_clip [_index];
	}
	public static void f_PlayLoopVolume()
	{
		au_soundLoopVolume.Play ();
	}
	public static void f_StopLoopVolume()
	{
		au_soundLoopVolume.Stop ();
	}
}
