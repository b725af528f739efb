/*
 * Find returns the first item record with the given id from MaItemModels, or null when none
 * matches. The list must be assigned before Find is called.
 */
using System.Collections.Generic;
using System.Linq;

namespace evlera
{
    /// <summary> 肉持ちモデルマスタ管理 </summary>
    public class MaItemModelManager : MonoSingleton<MaItemModelManager>
    {
        public List<MaItemModel> MaItemModels;

        public MaItemModel Find(int id)
        {
            return  MaItemModels.Where(asset => asset.id == id).FirstOrDefault();
        }
    }
}
