/*
 * Owns the game's analytics tracker. Init runs only once: it renames the host object and gets the
 * TapDB tracker from GetPlugin, which reuses a tracker already attached or adds a new one.
 * GetChannelID works even before Init, because GetPlugin attaches the tracker when it is first
 * needed.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
	public class GameworksTrackerMgr : SingletonMono<GameworksTrackerMgr>
	{
		GameworksTrackerTemplate template;
		bool isInit = false;
		public GameworksTrackerMgr() {
		}

		public void Init()
		{
			if (isInit) { return; }
			isInit = true;
			gameObject.name = "GameworksTrackerMgr";
			if (template == null) { 
				template = GetPlugin();
				template.Init();
			}
		}

		public GameworksTrackerTemplate GetPlugin() {

			template = gameObject.GetComponent<GameworksTrackerTapDB>();

			if (template == null) {
				template = gameObject.AddComponent<GameworksTrackerTapDB>();
			}
			return template;
		}

		public string GetChannelID() {
			return GetPlugin().GetChannelID();
		}
	}
}
