// A plain stand-in for the EasyAR SDK, not the SDK: only the members that MapMeta uses.
namespace easyar
{
    public class SparseSpatialMapController
    {
        public class MapManagerSourceData
        {
            public string Name;
            public string ID;
        }

        public class SparseSpatialMapInfo
        {
            public string Name;
            public string ID;
        }
    }
}
