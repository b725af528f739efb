/*
 * Plays a configured sound effect through the AudioManager singleton in one of three ways: when
 * this object becomes enabled, when it becomes disabled, or when it is clicked through a Button or
 * an EventTrigger. The two lifecycle flags take priority, and when either is set no click handler
 * is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace evlera
{
    public class AudioHelper : BaseMonoBehaviour
    {
        [SerializeField]
        private AudioStageEnums audioStageEnums;
        [SerializeField]
        private int audioIndex;
        [SerializeField]
        private bool isPlayEnable;
        [SerializeField]
        private bool isDisable;

        private EventTrigger.Entry eventEntry;

        /// <summary>
        /// Overrides the base Init without calling it, so the base Bootstrap scene check does not
        /// run for this component. A Button takes precedence over an EventTrigger, and with neither
        /// component nothing is hooked up.
        /// </summary>
        public override void Init()
        {
            if (isPlayEnable||isDisable)
            {
                return;
            }

            if(this.gameObject.GetComponent<Button>() != null)
            {
                this.gameObject.GetComponent<Button>().onClick.AddListener(() =>Play());
            }
            else if(this.gameObject.GetComponent<EventTrigger>() != null)
            {
                eventEntry = new EventTrigger.Entry();
                this.gameObject.GetComponent<EventTrigger>().triggers.Remove(eventEntry);
                eventEntry.eventID = EventTriggerType.PointerClick;
                eventEntry.callback.AddListener(e =>
                {
                    Play();
                });
                var triggers = (this.gameObject.GetComponent<EventTrigger>()??this.gameObject.AddComponent<EventTrigger>()).triggers;
                triggers.Add(eventEntry);
            }
            
        }

        private void OnEnable()
        {
            if (!isPlayEnable)
            {
                return;
            }
            Play();
        }

        private void OnDisable()
        {
            if (!isDisable)
            {
                return;
            }
            Play();
        }

        /// <summary>
        /// Returns without sound when no AudioManager instance exists; otherwise the stage and
        /// index pick the clip, so together they must name an existing entry in AudioManager's
        /// tables.
        /// </summary>
        public void Play()
        {
            if (MonoSingleton<AudioManager>.Instance == null)
            {
                return;
            }
            MonoSingleton<AudioManager>.Instance.Play(audioStageEnums, audioIndex);
        }
    }
}
