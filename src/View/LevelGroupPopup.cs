/*
 * Drives a row of level cells under cellsParent. In each cell, child 0 is the default look and
 * child 1 is the special look, addressed by using CellType values as child indices. SetCellType
 * switches between the two looks, while SetCellState only shows or hides the special child.
 * SetCellIcon and SetCellColor reach into the special child's own children. SetCellColor swaps the
 * shared materials on the special cell's meshes for loaded materials with the same name, loading
 * them first when needed and retrying through a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Client.View
{
    public class LevelGroupPopup : MonoBehaviour 
    {   
        /// <summary>
        /// These values double as child indices inside each cell, so their order must match the
        /// order of the cell prefab's children.
        /// </summary>
        public enum CellType 
        {
            Default = 0,
            Special = 1,
        }
        public Transform cellsParent;
        public Image groupIconImage;
        public Image nextGroupIconImage;
        public TextMeshProUGUI currentGroupLabel;
        public TextMeshProUGUI nextGroupLabel;
        public Cell[] Cells;

        /// <summary>
        /// One level of the preview: its icon, a colour filter over it and the background.
        /// </summary>
        [System.Serializable]
        public struct Cell
        {
            public Image Sprite;
            public Image Filter;
            public Image BgSprite;
        }

        /// <summary>
        /// Counts the children of cellsParent, not the entries in the Cells array.
        /// </summary>
        public int GetCellsCount() {
            return cellsParent.childCount;
        }

        /// <summary>
        /// Unlike SetCellType, this leaves the default child as it is.
        /// </summary>
        public void SetCellState(int i, bool v) {
            cellsParent.GetChild(i).GetChild((int) CellType.Special).gameObject.SetActive(v);
        }

        public void SetCellType(int i, CellType cellType) {
            var parent = cellsParent.GetChild(i);

            parent.GetChild((int) CellType.Default).gameObject.SetActive(cellType == CellType.Default);
            parent.GetChild((int) CellType.Special).gameObject.SetActive(cellType == CellType.Special);
        }

        public void SetCellColor(int i, Color color) {
            var askMaterialLoad = false;
            // Collects every MeshRenderer under the special child's first child, nested ones
            // included.
            var renderers = cellsParent.GetChild(i).GetChild((int)CellType.Special).GetChild(0).GetComponentsInChildren<MeshRenderer>();
            for (var j = 0; j < renderers.Length; j++) {
                var meshRenderer = renderers[j];
                for (var k = 0; k < meshRenderer.sharedMaterials.Length; k++) {
                    var materialColor = meshRenderer.sharedMaterials[k].color;
                    // Только у кастомных материалов установлены коды цветов
                    var isCustomColor = materialColor.r != 1f || materialColor.g != 1f || materialColor.b != 1f || materialColor.a != 1f;
                    if (!isCustomColor) {
                        askMaterialLoad = true;
                    }
                }
            }

            // Materials are loaded only when nothing is loaded yet. If the cache already holds
            // materials, white ones fall through to the swap below and are replaced only when a
            // loaded material has the same name.
            if (askMaterialLoad && MaterialManager.loadedMaterials.Count == 0) {
                // If any material is still white, loads materials once and runs again afterwards to
                // swap them in.
                MaterialManager.LoadMaterials(() => { SetCellColor(i, color); }, true);
                return;
            }
            
            for (var j = 0; j < renderers.Length; j++) {
                var meshRenderer = renderers[j];
                var materials = meshRenderer.sharedMaterials;
                for (int k = 0; k < materials.Length; k++)
                {
                    // Cuts the " (Instance)" suffix Unity appends to instanced materials, so
                    // "Stone (Instance)" compares as "Stone".
                    var materialName = materials[k].name.Split(new[] { " (Instance)" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                    for (var l = 0; l < MaterialManager.loadedMaterials.Count; l++)
                    {
                        var name = MaterialManager.loadedMaterials[l].name.Split(new[] { " (Instance)" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                        if (materialName == name)
                        {
                            // There is no break, so when names repeat, the last match in
                            // loadedMaterials wins.
                            materials[k] = MaterialManager.loadedMaterials[l];
                        }
                    }
                }
                // sharedMaterials returns a copy of the array, so the edited array must be
                // assigned back for the swap to take effect.
                meshRenderer.sharedMaterials = materials;
            }
        }

        public void SetCellIcon(int i, Sprite sprite) {
            // Expects a SpriteRenderer somewhere under the second child of the special child.
            cellsParent.GetChild(i).GetChild((int) CellType.Special).GetChild(1).GetComponentInChildren<SpriteRenderer>().sprite = sprite;
        }
    }
}
