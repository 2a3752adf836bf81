namespace AndroidDotNET
{
    /***********************************************
     * The settings of an Android target, kept by CAndroidDotNetManager
    ************************************************/
    internal class AndroidTargetSettings
    {
    }//end of the class
}//end of the namespace
