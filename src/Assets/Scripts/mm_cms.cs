/*
 * Serializable data holder whose single count field starts at zero.
 */
using UnityEngine;

[System.Serializable]
public class mm_cms {

  public int SquadeExist;

  public mm_cms () {
    SquadeExist = 0;
  }
}
