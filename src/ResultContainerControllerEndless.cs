/*
 * Result panel for Endless mode; it uses the base behaviour unchanged.
 */
using UnityEngine;

public class ResultContainerControllerEndless : ResultContainerController
{    

}
