/*
 * Serializable record of one sparse spatial map and the props placed in it; each prop stores a
 * name plus position, rotation and scale as float arrays of three, four and three values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using easyar;
namespace SpatialMap_SparseSpatialMap
{
    [Serializable]
    public class MapMeta
    {
        [Serializable]
        public class PropInfo
        {
            public string Name = string.Empty;
            public float[] Position = new float[3];
            public float[] Rotation = new float[4];
            public float[] Scale = new float[3];
        }
        public SparseSpatialMapController.MapManagerSourceData Map = new SparseSpatialMapController.MapManagerSourceData();
        public List<PropInfo> Props = new List<PropInfo>();
        public MapMeta(SparseSpatialMapController.SparseSpatialMapInfo map, List<PropInfo> props)
        {
            // Only Name and ID are copied from the map info; the props list is stored by
            // reference, not copied.
            Map = new SparseSpatialMapController.MapManagerSourceData()
            {
                Name = map.Name,
                ID = map.ID
            };
            Props = props;
        }

    }
}
