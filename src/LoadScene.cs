using UnityEngine;

/// <summary>
/// Holds the scene's traffic cars and starts each one in the lane where it stands.
/// </summary>
public class LoadScene : MonoBehaviour
{
    private static LoadScene inter;

    public Car[] cars;

    private void Awake()
    {
        inter = this;
    }

    void Start()
    {
        foreach (Car car in cars)
        {
            // Lanes 0, 1 and 2 sit at x = -4, 0 and 4.
            car.SetTrackNumber(Mathf.RoundToInt(car.transform.position.x / 4) + 1);
            car.Init();
        }
    }

    /// <summary>
    /// True while another car is ahead of car, in its lane, less than dis away.
    /// </summary>
    public static bool InCarDir(Car car, float dis)
    {
        foreach (Car other in inter.cars)
        {
            float dz = other.transform.position.z - car.transform.position.z;
            if (other != car && dz > 0 && dz < dis && Mathf.Abs(other.transform.position.x - car.transform.position.x) < 2)
            {
                return true;
            }
        }
        return false;
    }
}
