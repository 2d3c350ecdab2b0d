/*
 * Keeps palette sprites in a serialized list and a name-keyed lookup built when the asset is
 * enabled, and resolves palettes by name for the player and for gear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [CreateAssetMenu(fileName = "PaletteRefs", menuName = "DQ2/PaletteRefs")]
    public class PaletteRefs : ScriptableObject
    {
        public List<Sprite> palettes = new List<Sprite>();

        private Dictionary<string, Sprite> _paletteMap;

        /// <summary>
        /// Skips null sprites and keeps the first sprite for each name. An existing map is reused,
        /// so entries added through AddPalette stay in it.
        /// </summary>
        private void OnEnable()
        {
            if (_paletteMap == null)
            {
                _paletteMap = new Dictionary<string, Sprite>();
            }

            for (int i = 0; i < palettes.Count; i++)
            {
                Sprite sprite = palettes[i];
                if (sprite != null)
                {
                    if (!_paletteMap.ContainsKey(sprite.name))
                    {
                        _paletteMap.Add(sprite.name, sprite);
                    }
                }
            }
        }

        public Sprite GetPlayerPalette()
        {
            return GetPalette("player_palette");
        }

        public Sprite GetPaletteForGearDefId(int id)
        {
            // Gear palettes are named after the def id, so id 42 looks up "42_palette". Hair is
            // the exception: every hair item shares "hair_palette".
            var paletteName = id.ToString() + "_palette";

            GearDef def = DefManager.GetGearDef(id);
            if (def.type == GearType.Head && def.subtype == GearSubtype.Hair)
            {
                paletteName = "hair_palette";
            }
            
            return GetPalette(paletteName);
        }

        /// <summary>
        /// Returns null when no palette has that name.
        /// </summary>
        private Sprite GetPalette(string name)
        {
            if (_paletteMap.TryGetValue(name, out Sprite sprite))
            {
                return sprite;
            }

            return null;
        }

        /// <summary>
        /// Returns true if either the map or the list changed. The map is keyed by name and the
        /// list by reference, so a different sprite with an already used name is added to the list
        /// but not to the map.
        /// </summary>
        public bool AddPalette(Sprite sprite)
        {
            var paletteName = sprite.name;
            var addedPalKey = false;

            if (!_paletteMap.ContainsKey(paletteName))
            {
                _paletteMap.Add(paletteName, sprite);
                addedPalKey = true;
            }

            if (palettes.IndexOf(sprite) == -1)
            {
                palettes.Add(sprite);
                addedPalKey = true;
            }

            return addedPalKey;
        }
    }
}
