// Stand-in for Vehicle Physics Pro (VPVehicleController, VPAudio, VPStandardInputCyvevia,
// VPWheelCollider and the VehiclePhysics namespace), which cannot be had here. Declarations with
// the members this project's scripts set; the vehicle itself is not simulated.
using System;
using UnityEngine;

namespace VehiclePhysics
{
    public class VehicleBase : MonoBehaviour { }

    public class Gearbox
    {
        public enum Type { Manual, Automatic }

        [Serializable]
        public class Settings
        {
            public Type type = Type.Automatic;
        }
    }

    public class Engine
    {
        public enum ClutchType { DiskFriction, TorqueConverter }

        [Serializable]
        public class ClutchSettings
        {
            public ClutchType type = ClutchType.TorqueConverter;
        }
    }
}

public class VPVehicleController : VehiclePhysics.VehicleBase
{
    public VehiclePhysics.Gearbox.Settings gearbox = new VehiclePhysics.Gearbox.Settings();
    public VehiclePhysics.Engine.ClutchSettings clutch = new VehiclePhysics.Engine.ClutchSettings();
}

public class VPAudio : MonoBehaviour { }

public class VPStandardInputCyvevia : MonoBehaviour { }

public class VPWheelCollider : MonoBehaviour
{
    public bool invertedRotation;
}
