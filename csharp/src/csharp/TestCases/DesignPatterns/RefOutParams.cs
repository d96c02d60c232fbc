/*
 * Shows ref, out and params parameters; outParamM2 assigns DateTime.Now to dt and returns that
 * same value.
 */
using System;

namespace MethodsTest{

    class MethodParamModifiers {

	public void refParamM1 (ref DateTime dt){
	}

	public DateTime outParamM2 (out DateTime dt){
	    return dt = DateTime.Now;
	}

	public void params_int_ParamM3 (params int[] intArray) {}
    }
}
