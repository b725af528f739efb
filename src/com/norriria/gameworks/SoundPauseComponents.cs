/*
 * Pauses and resumes a chosen set of audio sources by setting their pitch to 0, then back to 1, in
 * response to game events. Awake subscribes the two handlers to PAUSE_GAME and LIVE_GAME on the
 * audio event layer of GameEventMgr, and OnDestroy unsubscribes them. The handlers ignore their
 * key and parameter list and just forward to PauseSound or RevertSound.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 用于处理某部分游戏对象的声音，音效PAUSE的事件
    /// 
    /// 参考：https://answers.unity.com/questions/9853/how-do-you-pause-unpause-all-audio-lol.html
    /// </summary>
    public class SoundPauseComponents : MonoBehaviour, IGameEventReceiver
    {
        public AudioSource[] CAudiosources;


        void Awake()
        {
            RegisterEvents();
        }

        void OnDestroy()
        {

            UnRegisterEvents();
        }

        public void PauseSound()
        {
            if (null == CAudiosources)
            {
                return;
            }

            for (int i = 0; i < CAudiosources.Length; i++)
            {
                // Empty slots in the array are skipped, so a partly filled Inspector list is
                // accepted.
                if (null != CAudiosources[i])
                {
                    CAudiosources[i].pitch = 0;
                }
            }
        }

        public void RevertSound()
        {
            if (null == CAudiosources)
            {
                return;
            }

            for (int i = 0; i < CAudiosources.Length; i++)
            {
                if (null != CAudiosources[i])
                {
                    // Every source is set to 1, not to the pitch it had before pausing, so a
                    // source with a custom pitch loses it after a pause.
                    CAudiosources[i].pitch = 1;
                }
            }
        }

        public void SEND_GAME_PAUSE(int key, params System.Object[] paramList)
        {
            Debug.LogWarning("SoundPauseEvents::SEND_GAME_PAUSE");
            PauseSound();
        }

        public void SEND_GAME_LIVE(int key, params System.Object[] paramList)
        {
            Debug.LogWarning("SoundPauseEvents::SEND_GAME_LIVE");
            RevertSound();
        }

        /// <summary>
        /// 需要由继承类检测是否需要RegisterEvents
        /// </summary>
        public void RegisterEvents()
        {
            // UnRegisterEvents passes the same event, handler and layer as these calls.
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);
        }

        /// <summary>
        /// 需要由继承类调用UnRegisterEvents来反注册事件
        /// </summary>
        public void UnRegisterEvents()
        {
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.PAUSE_GAME, SEND_GAME_PAUSE, TEventLayer.LayerEnum.AUDIO_EVT);
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.LIVE_GAME, SEND_GAME_LIVE, TEventLayer.LayerEnum.AUDIO_EVT);
        }
    }
}
