using UnityEngine;

/// <summary>
/// The car's N2O flame and brake light; each shows while the car uses N2O or brakes.
/// </summary>
public class CarEffects : MonoBehaviour
{
    public GameObject n2oFlame;
    public GameObject brakeLight;

    private Car car;

    public void Init()
    {
        car = this.GetComponent<Car>();
        n2oFlame.SetActive(false);
        brakeLight.SetActive(false);
    }

    void Update()
    {
        n2oFlame.SetActive(car.isUseN2O);
        brakeLight.SetActive(car.isBrakes);
    }
}
