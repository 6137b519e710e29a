/*
 * Applies a day or night lighting preset when the scene wakes, based on the static
 * environmentType. Both presets turn fog off and set the ambient colour and skybox. Day turns the
 * sun on with a warm tint and a half-strength warm fill light. Night turns the sun off and uses
 * the fill light at full strength with a cool tint.
 */
using UnityEngine;

public class EnvironmentSetting : MonoBehaviour
{


    /// <summary>
    /// Static, so a value set before a scene loads is still there when Awake reads it.
    /// </summary>
    public static EnvironmentType environmentType = EnvironmentType.day;



    public Material daySkyBox;
    public Material nightSkyBox;

    public Light sun;
    public Light ambientSun;



    private void Awake()
    {

        switch (environmentType)
        {
            case EnvironmentType.day:

                RenderSettings.fog = false;

                RenderSettings.ambientLight = new Color(0.43f, 0.48f, 0.52f, 1.0f);
                RenderSettings.skybox = daySkyBox;
                sun.gameObject.SetActive(true);
                sun.color = new Color(1.0f, 0.8f, 0.72f, 1.0f);
                sun.intensity = 1.0f;

                ambientSun.color = new Color(1.0f, 0.8f, 0.72f, 1.0f);
                ambientSun.intensity = 0.5f;




                break;
            case EnvironmentType.night:
                RenderSettings.fog = false;
                RenderSettings.ambientLight = new Color(0.1f, 0.2f, 0.3f, 1.0f);
                RenderSettings.skybox = nightSkyBox;
                // At night ambientSun is the only one of the two lights left active.
                sun.gameObject.SetActive(false);


                ambientSun.color = new Color(0.73f, 0.9f, 1f, 1.0f);
                ambientSun.intensity = 1.0f;
                break;
        }

    }
}
