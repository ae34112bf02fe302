using System;
using UnityEngine;

internal class WelrorexBodyXGesture : MotionGesture
{
  protected override float EvaluateGesture ()
  {
    float x = 0; // valeur entre 0.0f et 1.0f (donc en pourcents!)
		
    // remappe les valeurs de 20%-80% de l'intervalle utilisateur (donc applatit les 20% extrêmes) pour que le joueur puisse l'atteindre plus facilement
    x = (x - 0.2f) / (0.8f - 0.2f); // 20 - 80%
    x = Math.Min(Math.Max(0.0f, x), 1.0f);
		
    return (x); // renvoie cette valeur
  }

  internal override string	GetName()
  {
    return ("WelrorexCameraBodyX");
  }

  internal override void		OnDebugDraw()
  {
  }
}
