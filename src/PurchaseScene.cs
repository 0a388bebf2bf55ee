/*
 * A game scene whose initialize and start steps do nothing.
 */
using UnityEngine;

public class PurchaseScene : GameScene {

    public override void InitializeScene()
    {
    }

    public override void StartScene()
    {
    }
}
