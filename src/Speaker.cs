/*
 * Names who speaks a dialogue line, which selects the portrait shown.
 */
using UnityEngine;
public enum Speaker {

    NONE,
    Child,
    Mother,
    Father,
    FatherYoung,
    MotherYoung,
    Grandmother,
    Grandfather,
    Gardner
}
