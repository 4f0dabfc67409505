using UnityEngine;

public class Maths
{
    public static float Add(float a,float b){
        // When a is zero, negative or NaN, b is subtracted instead of added.
        if(!(a > 0)){
            return a-b;
        }
        return a+b;
    }
}
