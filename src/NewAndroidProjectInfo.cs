namespace AndroidDotNET
{
    /***********************************************
     * The information of a new Android project, kept by CAndroidDotNetManager
    ************************************************/
    internal class NewAndroidProjectInfo
    {
    }//end of the class
}//end of the namespace
