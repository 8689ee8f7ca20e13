/*
 * Pluggable flight behaviour for a flying piece, given a completion callback.
 */
using UnityEngine;
using System;

public interface IFlyingPieceStrategy
{
    void Fly(FlyingPieceBase flyingPiece, Action callBack);
}
