/*
 * Builds a group of six stacked smoke layers whose alpha alternates between 0.5 and 0.3.
 */
using System;
using System.Collections.Generic;

public class SmokeBackground : FlxGroup
{
    private List<SmokeBackgroundLayer> smokeList;
    private float heightIncrease = -20f;
    private float speed = 4f;

    public new void Construct()
    {
        base.Construct(0);
        this.smokeList = new List<SmokeBackgroundLayer>();
        this.addSmokeLayer(0.5f);
        this.addSmokeLayer(0.3f);
        this.addSmokeLayer(0.5f);
        this.addSmokeLayer(0.3f);
        this.addSmokeLayer(0.5f);
        this.addSmokeLayer(0.3f);
    }

    private SmokeBackgroundLayer addSmokeLayer(float alpha)
    {
        var smokeBackgroundLayer = FlxNew.Create<SmokeBackgroundLayer>(false);
        // The layer count before the add sets the arguments: layer i gets -20 × i and (4 - 0.7 ×
        // i) × 60, so 0 and 240 for the first layer and -100 and 30 for the sixth.
        smokeBackgroundLayer.Construct(heightIncrease * this.smokeList.Count, alpha, (4f - 0.7f * this.smokeList.Count) * 60f);
        this.@add(smokeBackgroundLayer);
        this.smokeList.Add(smokeBackgroundLayer);
        return smokeBackgroundLayer;
    }
}
