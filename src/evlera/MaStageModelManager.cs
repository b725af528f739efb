/*
 * Find returns the first stage record with the given id from MaStageModels, or null when none
 * matches. The list must be assigned before Find is called.
 */
using System.Collections.Generic;
using System.Linq;

namespace evlera
{
    /// <summary> ステージモデルマスタ管理 </summary>
    public class MaStageModelManager : MonoSingleton<MaStageModelManager>
    {
        public List<MaStageModel> MaStageModels;

        public MaStageModel Find(int id)
        {
            return  MaStageModels.Where(asset => asset.id == id).FirstOrDefault();
        }
    }
}
