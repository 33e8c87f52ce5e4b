/*
 * Declares an empty MonoBehaviour that adds no fields or behaviour.
 */
using System;
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class UnplacedHandler : MonoBehaviour {
}
