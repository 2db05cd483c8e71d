/*
 * Gives every active ParticleSystem under this object the ForwardUI sorting layer and an order
 * just above a given base. Children are scanned again on each validate and refresh.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ParticleLayer : BaseAutoLayer
{
    List<ParticleSystem> particleSystems = new List<ParticleSystem>();

    protected override void OnValidate()
    {
        InitChild();
    }

    public override void RefreshLayer(int targetLayer)
    {
        InitChild();

        foreach (var ps in particleSystems)
        {
            Renderer pr = ps.GetComponent<Renderer>();
            pr.sortingLayerName = "ForwardUI";
            // All renderers share one order, taken from this object's sibling index rather than
            // each particle's own.
            pr.sortingOrder = targetLayer + transform.GetSiblingIndex() + 1;
        }
    }

    private void InitChild()
    {
        particleSystems.Clear();
        ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();
        particleSystems.AddRange(pss);
    }
}
