/*
 * Declares the empty class AnalysisJson, with no fields or methods.
 */
using UnityEngine;


public class AnalysisJson
{
    
}
