/*
 * Exposes the prop templates, each pairing a GameObject with a Sprite icon, through a static
 * Instance that each Awake overwrites, so the last one awakened wins; before any Awake it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace SpatialMap_SparseSpatialMap
{
    public class PropCollection : MonoBehaviour
    {
        public static PropCollection Instance;
        private void Awake()
        {
            Instance = this;
        }

        [Serializable]
        public class Templet
        {
            public GameObject Object;
            public Sprite Icon;
        }
        public List<Templet> Templets = new List<Templet>();
    }
}
