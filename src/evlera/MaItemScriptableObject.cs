/*
 * Stores a list of item records as a Unity asset that can be edited in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class MaItemScriptableObject : ScriptableObject
    {
        [SerializeField]
        public List<MaItemModel> maItemModels = new List<MaItemModel>();
    }
}
