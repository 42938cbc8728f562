/*
 * Checks that MapMeta keeps the given map's name and ID and the very list of props passed in, not
 * a copy. It also checks that adding a PropCollection makes it the object Instance returns.
 */
using System.Collections.Generic;
using easyar;
using SpatialMap_SparseSpatialMap;
using UnityEngine;
using Xunit;

public class SpatialMapTests
{
    [Fact]
    public void KeepsTheMapAndItsProps()
    {
        var info = new SparseSpatialMapController.SparseSpatialMapInfo { Name = "Lobby", ID = "map-001" };
        var props = new List<MapMeta.PropInfo> { new MapMeta.PropInfo { Name = "Cube" } };
        MapMeta meta = new MapMeta(info, props);
        Assert.Equal("Lobby", meta.Map.Name);
        Assert.Equal("map-001", meta.Map.ID);
        Assert.Same(props, meta.Props);

        PropCollection collection = new GameObject().AddComponent<PropCollection>();
        Assert.Same(collection, PropCollection.Instance);
    }
}
