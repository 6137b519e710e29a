using UnityEngine;

public enum PropsType
{
    N2O,
    Invincible
}

/// <summary>
/// A prop on the road: Car calls Initiate when the player's bike enters it.
/// </summary>
public class Props : MonoBehaviour
{
    public PropsType propsType;

    public void Initiate()
    {
        Car car = GameManger.getCurCar;
        if (propsType == PropsType.N2O)
        {
            car.N2O = car.getMaxN2O;
        }
        else
        {
            car.Invincible();
        }
        this.gameObject.SetActive(false);
    }
}
