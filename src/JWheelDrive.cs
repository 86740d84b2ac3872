/*
 * Enum of three drive choices: front wheels, back wheels, or all.
 */
using UnityEngine;

public enum JWheelDrive { Front, Back, All };
