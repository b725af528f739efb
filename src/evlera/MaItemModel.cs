/*
 * Declares a serializable item record with an id and Japanese and English names, plus a wrapper
 * class holding a list of them.
 */
using System;
using System.Collections.Generic;

namespace evlera
{
    [Serializable]
    public class MaItemModels
    {
        public List<MaItemModel> maItemModels = new List<MaItemModel>();
    }

    [Serializable]
    public class MaItemModel
    {
        public int id;
        public string name_jp;
        public string name_en;
    }
}
