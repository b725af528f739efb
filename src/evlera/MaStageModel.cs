/*
 * Declares a serializable stage record and a wrapper holding a list of them. Each record pairs an
 * id with a name, a description and three hints, once in Japanese and once in English, kept as
 * parallel _jp and _en fields.
 */
using System;
using System.Collections.Generic;

namespace evlera
{
    [Serializable]
    public class MaStageModels
    {
        public List<MaStageModel> maStageModels = new List<MaStageModel>();
    }

    [Serializable]
    public class MaStageModel
    {
        public int id;
        public string name_jp;
        public string description_jp;
        public string hint1_jp;
        public string hint2_jp;
        public string hint3_jp;
        public string name_en;
        public string description_en;
        public string hint1_en;
        public string hint2_en;
        public string hint3_en;
    }
}
