using System;
using UnityEngine;

internal class HubBodyXGesture : MotionGesture
{
  protected override float EvaluateGesture ()
  {
    // x starts at 0, so the remap below always gives 0.
    float x = 0; // valeur entre 0.0f et 1.0f (donc en pourcents!)
		
    // remappe les valeurs de 20%-80% de l'intervalle utilisateur (donc applatit les 20% extrêmes) pour que le joueur puisse l'atteindre plus facilement
    x = (x - 0.2f) / (0.8f - 0.2f); // 20 - 80%
    // Keeps the result in 0 to 1 after the 20% to 80% remap.
    x = Math.Min(Math.Max(0.0f, x), 1.0f);
		
    return (x); // renvoie cette valeur
  }

  internal override string	GetName()
  {
    return ("InputHubGesture");
  }

  internal override void		OnDebugDraw()
  {
		
  }
}
