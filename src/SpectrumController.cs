/*
 * Cycles a color through red, yellow, green, cyan, blue and magenta and passes it to ho after each
 * base update.
 */
using UnityEngine;

public class SpectrumController : HighlightingController
{
    float counter;
    public float speed = 200;
    /// <summary>
    /// Six ramps of 255, one full color cycle.
    /// </summary>
    private readonly int period = 1530;
    protected override void AfterUpdate()
    {
        base.AfterUpdate();
        int x = (int) counter;
        Color color = new Color(this.GetColorValue(1020,x), this.GetColorValue(0,x), this.GetColorValue(510,x), 1f);
        ho.ConstantOnImmediate(color);
        counter += Time.deltaTime * speed;
        counter %= period;
    }
	
    float GetColorValue(int offset, int x)
    {
        int v = 0;
        // Wrapping into 0 to 1529 gives a trapezoid: rising below 255, full to 764, falling to
        // 1019, zero after.
        x = (x - offset)%period;
        if (x < 0) x += period;
        if (x < 255) v = x;
        if (x >= 255 && x < 765) v = 255;
        if (x >= 765 && x < 1020) v = 1020 - x;
        return v / 255f;
    }
}
