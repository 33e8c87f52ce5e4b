/*
 * Plain holder for the Transforms that mark creature and opponent battle positions.
 */
using UnityEngine;

public class BattleAnchors{

    public Transform creatureStartPosition;
    public Transform creatureFrontPosition;
    public Transform creatureBackPosition;
    public Transform opponentBackPosition;
    public Transform opponentFrontPosition;

}
