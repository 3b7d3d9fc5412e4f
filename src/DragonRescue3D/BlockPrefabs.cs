using UnityEngine;

namespace DragonRescue3D
{
    /// <summary>
    /// Stores the block prefabs to choose from in the editor.
    /// </summary>
    [ExecuteInEditMode]
    public class BlockPrefabs : MonoBehaviour
    {
        public GameObject _currentEditorBlock;
        public GameObject[] _blocks;
        public Texture2D _eraseBlock;

        public bool _editMode;
    }
}
