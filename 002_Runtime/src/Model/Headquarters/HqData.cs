using System.Collections.Generic;
using Runtime.Entity.Animations;
using UnityEngine;

namespace Runtime.Model.Headquarters
{
    /// <summary>
    /// The headquarters in play and the scene objects of its view.
    /// </summary>
    public class HqData
    {
        public HqView HqView = new HqView();
    }

    public class HqView
    {
        public HqObjectView ObjectView = new HqObjectView();
    }

    /// <summary>
    /// The building groups the move animation scales as one, and the cargo trucks; the HQ scene
    /// sets them.
    /// </summary>
    public class HqObjectView
    {
        public Transform Platforms;
        public Transform DistributionArea;
        public Transform Houses;
        public Transform Machines;
        public List<CargoTruck> CargoTrucks = new List<CargoTruck>();
    }
}
