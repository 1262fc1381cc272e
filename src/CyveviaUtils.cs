using UnityEngine;

public class CyveviaUtils : MonoBehaviour
{
    /// <summary>
    /// Aplica o suavizamento desta variavel.
    /// </summary>
    /// <returns>o valor ja suavizado e ja aplicado deltaTime</returns>
    public static float LowPassFloat(float input, float output, float sensibilidade)
    {
        return output + sensibilidade * (input - output) * Time.deltaTime;
    }

    public static Vector3 lowPassFilter(Vector3 targetValue, ref Vector3 intermediateValueBuf, float factor, bool init)
    // Calculates the low-pass filter
    // Assumes a sampling rate of 1
    // Factor = Filter const
    // init specifies if the variables are to be initialized or if the filter is continued
    // after being paused for a short time
    {
        // Seeding the buffer with the target makes the first output equal the target instead of
        // blending from an old value.
        if (init == true) { intermediateValueBuf = targetValue; }

        Vector3 filteredValue = new Vector3();
        // Each axis blends target and previous output, e.g. factor 0.2, buffer 0, target 10 gives
        // 2. Factor 1 follows the target; factor 0 holds the buffer.
        filteredValue.x = (targetValue.x * factor) + ((intermediateValueBuf.x) * (1.0f - factor));
        filteredValue.y = (targetValue.y * factor) + ((intermediateValueBuf.y) * (1.0f - factor));
        filteredValue.z = (targetValue.z * factor) + ((intermediateValueBuf.z) * (1.0f - factor));

        // Update buffers only once for this cycle
        intermediateValueBuf = filteredValue;

        return filteredValue;
    }
}
