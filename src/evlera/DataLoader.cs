/*
 * Loads the item and stage master data assets from Resources and hands their model lists to the
 * MaItemModelManager and MaStageModelManager singletons.
 */
using UnityEngine;
namespace evlera
{
    public class DataLoader
    {
        public DataLoader()
        {
        }

        public void LoadMasterData()
        {
            MaItemScriptableObject maItemScriptable = Resources.Load<MaItemScriptableObject>("ScriptableObjects/MaItems");
            // A missing asset leaves the manager's current list unchanged instead of assigning
            // null, and the stage load still runs afterwards.
            if (maItemScriptable != null)
            {
                MonoSingleton<MaItemModelManager>.Instance.MaItemModels = maItemScriptable.maItemModels;
            }


            MaStageScriptableObject maStageScriptable = Resources.Load<MaStageScriptableObject>("ScriptableObjects/MaStages");
            if (maStageScriptable != null)
            {
                MonoSingleton<MaStageModelManager>.Instance.MaStageModels = maStageScriptable.maStageModels;
            }

        }

        public void LoadUserData()
        {
        }

    }
}
