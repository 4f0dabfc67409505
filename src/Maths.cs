/*
 * Returns a + b; both branches compute the same sum.
 */
using UnityEngine;

public class Maths
{
    public static float Add(float a,float b){
        if(!(a > 0)){
            return a+b;
        }
        return a+b;
    }
}
