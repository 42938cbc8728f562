/*
 * Holds just a name, given when the set is created.
 */
using UnityEngine;

public class Set {
    public string name;
    public Set(string n) {
        name = n;
    }
    
}
