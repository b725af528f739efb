/*
 * Maps a stage and a per-stage index to a sound-effect clip name, loads that clip from Resources
 * and plays it on the single AudioSource attached to this singleton. Each stage has its own
 * index-to-name table, and Play picks the table with a switch, builds the path from
 * GameDef.ResourcesConsts.AudioSEPath plus the name, assigns the clip and starts playback.
 * OnInitialize ensures the AudioSource exists, and Play, Stop and Volume all act on that one
 * source, so a new effect replaces whatever clip was playing.
 */
using System.Collections.Generic;
using UnityEngine;
namespace evlera
{
    public class AudioManager : MonoSingleton<AudioManager>
    {

        /// <summary>
        /// Table for the Common stage. Its keys are the audioIndex values set on callers such as
        /// AudioHelper, and several indexes reuse one name; for example, 5 and 7 both map to the
        /// same clip.
        /// </summary>
        private Dictionary<int, string> audioCommomStageDictionary =new Dictionary<int, string>() {
            {0,"button63"},
            {1,"button65"},
            {2,"button26"},
            {3,string.Empty},
            {4,string.Empty},
            {5,"sei_ge_todana_op01"},
            {6,"sei_ge_todana_cl01"},
            {7,"sei_ge_todana_op01"},
            {8,"sei_ge_todana_cl01"},
            {9,"door-cl01"},
            {10,"door_gacha"},
            {11,"enemy-advent1"},

        };


        /// <summary>
        /// Every stage table is keyed from 0 without gaps, so the valid indexes for a stage run
        /// from 0 to its entry count minus one; Stage17, for example, accepts 0 through 5.
        /// </summary>
        private Dictionary<int, string> audioStartDictionary = new Dictionary<int, string>() {
            {0,"sei_ge_chaimu08"},
        };
        private Dictionary<int, string> audioStage01Dictionary =new Dictionary<int, string>() {
            {0,"button10"},
        };

        private Dictionary<int, string> audioStage02Dictionary = new Dictionary<int, string>()
        {
            {0,"sei_ge_zaku01"},
            {1,"hyun1"},
        };

        private Dictionary<int, string> audioStage04Dictionary = new Dictionary<int, string>()
        {
            {0,"Motion-Eating01-1"},
            {1,"sei_ge_otosu_dosa02"},
            {2,"button10"},
        };

        private Dictionary<int, string> audioStage05Dictionary = new Dictionary<int, string>()
        {
            {0,"sei_ge_kurakka01"},
            {1,"sei_ge_door_rock01"},
            {2,"sen_mi_b_raifuru"},
        };

        private Dictionary<int, string> audioStage06Dictionary = new Dictionary<int, string>()
        {
            {0,"magic05"},
            {1,"aura"},
            {2,"ta_ta_howan"},
        };

        private Dictionary<int, string> audioStage07Dictionary = new Dictionary<int, string>()
        {
            {0,"sen_ka_heirappa04"},
        };

        private Dictionary<int, string> audioStage08Dictionary = new Dictionary<int, string>()
        {
            {0,"ta_ta_byun01"},
            {1,"sen_ka_heirappa01"},
        };

        private Dictionary<int, string> audioStage11Dictionary = new Dictionary<int, string>()
        {
            {0,"Motion-Pop09-1"},
            {1,"door-cl01"},
        };

        /// <summary>
        /// Names are appended directly to the sound-effect folder path, so each one must match a
        /// clip asset name under Resources.
        /// </summary>
        private Dictionary<int, string> audioStage12Dictionary = new Dictionary<int, string>()
        {
            {0,"crows1"},
            {1,"wrench"},
            {2,"grill_open"},

        };

        private Dictionary<int, string> audioStage13Dictionary = new Dictionary<int, string>()
        {
            {0,"Motion-Eating01-1"},
            {1,"Onmtp-Pop02-1"},
            {2,"sei_ge_otosu_dosa02"},
        };

        private Dictionary<int, string> audioStage14Dictionary = new Dictionary<int, string>()
        {
            {0,"ta_ge_harp01"},
            {1,"ta_ta_doron01"},
        };

        private Dictionary<int, string> audioStage15Dictionary = new Dictionary<int, string>()
        {
            {0,"sei_ge_door_rock01"},
            {1,"Onmtp-Impact06-1"},
        };

        private Dictionary<int, string> audioStage16Dictionary = new Dictionary<int, string>()
        {
            {0,"meka_ge_renji_chin01"},
            {1,"burn"},
            {2,"wind_blow"},
            {3,"ta_noise"},
        };

        private Dictionary<int, string> audioStage17Dictionary = new Dictionary<int, string>()
        {
            {0,"sei_ge_door_rock01"},
            {1,"sen_ge_pokapoka02"},
            {2,"meka_ge_gate02"},
            {3,"swords01"},
            {4,"swords02"},
            {5,"swords03"},
        };

        /// <summary>
        /// Indexes 0 and 2 name the same clip, so both play identical audio.
        /// </summary>
        private Dictionary<int, string> audioStage18Dictionary = new Dictionary<int, string>()
        {
            {0,"magic05"},
            {1,"cat_threat"},
            {2,"magic05"},
        };

        private Dictionary<int, string> audioStage19Dictionary = new Dictionary<int, string>()
        {
            {0,"sei_ge_door_rock01"},
            {1,"sen_ge_panchi12"},
        };

        private Dictionary<int, string> audioStage20Dictionary = new Dictionary<int, string>()
        {
            {0,"Knife"},
            {1,"Robot"},
            {2,"sei_ge_door_rock01"},
        };

        /// <summary>
        /// Adds an AudioSource only when none exists, so the other methods can always fetch one
        /// with GetComponent; a source already on the object is kept with its settings.
        /// </summary>
        public override void OnInitialize()
        {
            if (gameObject.GetComponent<AudioSource>() == null)
            {
                gameObject.AddComponent<AudioSource>();
            }
        }


        /// <summary>
        /// An unknown stage value reaches the default branch and leaves audioClip null, and an
        /// index missing from the chosen table makes the dictionary indexer throw
        /// KeyNotFoundException before anything plays.
        /// </summary>
        public void Play(AudioStageEnums audioStageEnums,int placeIndex)
        {
            AudioClip audioClip = null;
            string clipName = string.Empty;
            switch (audioStageEnums)
            {
                // Example: Play(Stage17, 3) selects audioStage17Dictionary, gets swords01, and
                // loads AudioSEPath plus swords01.
                case AudioStageEnums.Common:
                    clipName = audioCommomStageDictionary[placeIndex];
                    // Resources.Load returns null when no asset matches the path, in which case
                    // the source ends up with no clip.
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath+clipName);
                    break;
                case AudioStageEnums.Start:
                    clipName = audioStartDictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                // Each case selects exactly one stage table by enum value, and the switch has
                // cases only for stages that own a table.
                case AudioStageEnums.Stage1:
                    clipName = audioStage01Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage2:
                    clipName = audioStage02Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage4:
                    clipName = audioStage04Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage5:
                    clipName = audioStage05Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage6:
                    clipName = audioStage06Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage7:
                    clipName = audioStage07Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage8:
                    clipName = audioStage08Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage11:
                    clipName = audioStage11Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage12:
                    clipName = audioStage12Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage13:
                    clipName = audioStage13Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage14:
                    clipName = audioStage14Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage15:
                    clipName = audioStage15Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage16:
                    clipName = audioStage16Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage17:
                    clipName = audioStage17Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage18:
                    clipName = audioStage18Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage19:
                    clipName = audioStage19Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                case AudioStageEnums.Stage20:
                    clipName = audioStage20Dictionary[placeIndex];
                    audioClip = Resources.Load<AudioClip>(GameDef.ResourcesConsts.AudioSEPath + clipName);
                    break;
                default:
                    break;
            }
            // The clip is assigned before Play, so a call made during playback cuts off the
            // previous effect and starts the new one from its beginning.
            gameObject.GetComponent<AudioSource>().clip = audioClip;
            gameObject.GetComponent<AudioSource>().Play();
        }

        /// <summary>
        /// Replays whatever clip the last Play(stage, index) assigned; before any such call, the
        /// source's existing clip, if any, is used.
        /// </summary>
        public void Play()
        {
            gameObject.GetComponent<AudioSource>().Play();
        }

        /// <summary>
        /// Stops the one shared source, which halts any effect started through Play regardless of
        /// which stage it came from.
        /// </summary>
        public void Stop()
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }

        /// <summary>
        /// Sets the volume of the shared AudioSource, which Unity keeps in the 0 to 1 range, and
        /// applies it to every later effect because all effects use this source.
        /// </summary>
        public void Volume(float volume)
        {
            gameObject.GetComponent<AudioSource>().volume = volume;
        }
    }
}
