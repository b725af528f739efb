using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 管理游戏状态，例如后台/前台等。
    /// </summary>
    public class GWAppState : SingletonMono<GWAppState>
    {
        public GWAppState()
        {

        }

        // 参考来源：
        // http://answers.unity.com/answers/508234/view.html

        // Called OnLevelWasLoaded() OnEnable() Awake() Start().
        //
        // Pause   : true
        // Resume  : true
        // Focused : false  (Home)
        // --until here we haven't got OnApplicationFocus events yet.--
        //
        // Pause   : false  (Pause again or game closed)
        // Resume  : false
        // Focused : true
        // Unfocused? : false? (Home from Main)
        //
        // --if game restarted in landscape--
        // Pause   : false
        // Resume  : false
        // Focused : false  (Home from Main)
        // Focused : true   (Restart in landscape, focus lost and regained)
        //
        // --if sleep mode on--
        // Pause   : true   (Sleep mode on)
        // Resume  : true
        // Pause   : false  (Sleep mode off)
        // Resume  : false
        // Focused : true
        //
        // --if Swith(Multitask)--
        // Pause   : false
        // Resume  : false
        // Focused : false
        // Focused : true
        //
        // --URL Scheme(Deep Link)--
        // Pause   : false
        // Resume  : false
        // Focused : false  <= 2nd call
        //Focused : true    <= 2nd call
    
        // Called before OnApplicationPause. So we have to stock states until both events are called.
        // Some duplicated states are removed. ex) Pause do not call twice in a row.
        private bool m_IsPaused = false;
        // On iOS and Android, OnApplicationFocus(true) is called twice when the game is opened from "my apps".
        private bool m_IsFocused = false;

        /// <summary>
        /// Keyed by event name, so each name holds at most one callback per list; binding the same
        /// name again replaces the earlier action.
        /// </summary>
        private Dictionary<string, UnityAction> OnGameInBackgroudEvents = new Dictionary<string, UnityAction>();
        private Dictionary<string, UnityAction> OnGameIsFocusedEvents = new Dictionary<string, UnityAction>();
        
        //Boot、Login环境下已经初始化了
        public void Initialize()
        {
        }

        /// <summary>
        /// !!!请确保再游戏退出之前进行UnBindEvent调用，因为GWAppState是SingletonMono的，依赖于Unity的生命周期，会导致游戏不退出
        /// </summary> 
        public void BindEvent_OnGameInBackgroud(UnityAction action, string eventName)
        {
            if (!OnGameInBackgroudEvents.ContainsKey(eventName))
            {
                // A new name is added; an existing name falls through to the overwrite below, so
                // binding never throws on a duplicate.
                OnGameInBackgroudEvents.Add(eventName, action);
            }
            else
            {
                OnGameInBackgroudEvents[eventName] = action;
            }
        }

        /// <summary>
        /// !!!请确保再游戏退出之前进行UnBindEvent调用，因为GWAppState是SingletonMono的，依赖于Unity的生命周期，会导致游戏不退出
        /// </summary>
        public void BindEvent_OnGameIsFocused(UnityAction action, string eventName)
        {
            if (!OnGameIsFocusedEvents.ContainsKey(eventName))
            {
                OnGameIsFocusedEvents.Add(eventName, action);
            }
            else
            {
                OnGameIsFocusedEvents[eventName] = action;
            }
        }

        /// <summary>
        /// One name is removed from both lists, so a name used for both a background and a focus
        /// callback loses both. Unknown names are ignored.
        /// </summary>
        public void UnBindEvent(string eventName)
        {
            if (OnGameInBackgroudEvents.ContainsKey(eventName))
            {
                OnGameInBackgroudEvents.Remove(eventName);
            }
            if (OnGameIsFocusedEvents.ContainsKey(eventName))
            {
                OnGameIsFocusedEvents.Remove(eventName);
            }
        }
        void OnGameInBackgroud(int key, params System.Object[] paramList)
        {
            Debug.Log("[GWAppState]应用切入到了后台");
            // Callbacks run in dictionary order, which is not guaranteed to match bind order. A
            // callback that binds or unbinds during this loop changes the dictionary and makes the
            // enumerator throw.
            foreach (var item in OnGameInBackgroudEvents)
            {
                // Null actions can be stored by the Bind methods, so they are skipped here instead
                // of throwing.
                if (item.Value != null)
                {
                    item.Value();
                }
            }
        }

        void OnGameIsFocused(int key, params System.Object[] paramList)
        {
            Debug.Log("[GWAppState]应用回到了前台");
            foreach (var item in OnGameIsFocusedEvents)
            {
                if (item.Value != null)
                {
                    item.Value();
                }
            }
        }

        // Use this for initialization
        private void Awake()
        {
            // Subscribing in Awake means the callbacks are wired before any pause or focus message
            // arrives on this object.
            RegisterInternalEvents();
        }

        /// <summary>
        /// 将游戏事件的发送注册上
        /// </summary>
        private void RegisterInternalEvents()
        {
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.APP_ISBACKGROUND, OnGameInBackgroud, TEventLayer.LayerEnum.KERNEL_EVT);
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.APP_ISFOCUS, OnGameIsFocused, TEventLayer.LayerEnum.KERNEL_EVT);
        }
        private void UnRegisterInternalEvents()
        {
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.APP_ISBACKGROUND, OnGameInBackgroud, TEventLayer.LayerEnum.KERNEL_EVT);
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.APP_ISFOCUS, OnGameIsFocused, TEventLayer.LayerEnum.KERNEL_EVT);

            // Clearing drops every bound callback, so nothing bound earlier runs after this object
            // is destroyed.
            OnGameInBackgroudEvents.Clear();
            OnGameIsFocusedEvents.Clear();
        }

        protected override void OnDestroy()
        {
            // The base OnDestroy runs first, then this instance unsubscribes from GameEventMgr.
            base.OnDestroy();

            UnRegisterInternalEvents();
        }
        /// <summary>
        /// Only stores the flag; all events are decided in OnApplicationFocus, so this call alone
        /// never sends anything.
        /// </summary>
        private void OnApplicationPause(bool state)
        {
            m_IsPaused = state;
            Debug.Log(string.Format("[OnApplicationPause]isPause {0} isFocus {1}", m_IsPaused, m_IsFocused));
        }

        private void OnApplicationFocus(bool state)
        {
            m_IsFocused = state;
            Debug.Log(string.Format("[OnApplicationFocus]isPause {0} isFocus {1}", m_IsPaused, m_IsFocused));

            // Both flags must be true to count as a return: OnApplicationPause(true) set
            // m_IsPaused earlier, and focus has just come back. m_IsPaused is never cleared here,
            // so a later focus-true while it stays true sends APP_ISFOCUS again.
            if (m_IsFocused && m_IsPaused)
            {
                // On Focuse + On Resume
                Singleton<GameEventMgr>.Instance.Send(TGlobalEvents.APP_ISFOCUS, TEventLayer.LayerEnum.KERNEL_EVT);
                return;
            }

            // Reached only when focus is lost while m_IsPaused is already true. The return above
            // keeps one focus change from sending both events.
            if (m_IsPaused && !m_IsFocused)
            {
                // On Pouse + On Unfocus
                Singleton<GameEventMgr>.Instance.Send(TGlobalEvents.APP_ISBACKGROUND, TEventLayer.LayerEnum.KERNEL_EVT);
            }
        }
    }
}
