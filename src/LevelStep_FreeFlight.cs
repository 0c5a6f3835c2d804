/*
 * Adds no completion or failure logic beyond what LevelStep provides.
 */
using UnityEngine;

public class LevelStep_FreeFlight : LevelStep {

    public LevelStep_FreeFlight() {

    }



}
