using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stores a list of random option indices.
/// </summary>
class MemoryManageur {
    private int nb_option;
    private List<int> chaine;

    internal MemoryManageur(int nbOptions) {
        nb_option = nbOptions;
    }

    internal void SetRandomList(int lenght) {
        chaine = new List<int>(lenght);
        for (int a = 0; a < lenght; a++) {
            // Random.Range with ints excludes its upper bound, so passing nb_option
            // yields indices from 0 to nb_option - 1.
            chaine.Add(Random.Range(0, nb_option));
        }
    }

    internal void SetList(List<int> newList) {
        // Copies the list so later changes to the caller's list do not affect this one.
        chaine = new List<int>(newList);
    }

    internal int GetList(int index) {
        return chaine[index];
    }
}
