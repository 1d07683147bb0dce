// Stand-in for UnityStandardAssets.Vehicles.Car.CarController and WheelEffects, with this project's added members.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        // Top speed in miles per hour; settable in this project.
        public float MaxSpeed { get; set; } = 200f;
    }

    public class WheelEffects : MonoBehaviour
    {
        // The bike's steering part; the project clears it when the rider falls.
        public GameObject BikeSteering;
    }
}
