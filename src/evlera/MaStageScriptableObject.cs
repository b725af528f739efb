/*
 * Stores a list of stage records as a Unity asset that can be edited in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class MaStageScriptableObject : ScriptableObject
    {
        [SerializeField]
        public List<MaStageModel> maStageModels = new List<MaStageModel>();
    }
}
