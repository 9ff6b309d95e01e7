using System;
using System.Collections.Generic;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// Materials with their real colors, loaded from Resources/Materials; views swap them in by name.
    /// </summary>
    public static class MaterialManager
    {
        private const string MaterialsPath = "Materials";

        public static readonly List<Material> loadedMaterials = new List<Material>();

        /// <summary>
        /// Loads the materials unless they are loaded and no reload is asked, then calls onLoaded
        /// if there are any.
        /// </summary>
        public static void LoadMaterials(Action onLoaded, bool reload)
        {
            if (reload || loadedMaterials.Count == 0)
            {
                loadedMaterials.Clear();
                loadedMaterials.AddRange(Resources.LoadAll<Material>(MaterialsPath));
            }

            if (loadedMaterials.Count > 0)
                onLoaded?.Invoke();
        }
    }
}
