/*
 * Delegate types for callbacks between threads: text, progress (value, maximum, message),
 * completion, waiting, errors and a flag.
 */
namespace synetec.InvokDelegate
{
    /// <summary>
    /// 跨线程回调委托
    /// </summary>
    public delegate void StringHandler(string str);

    public delegate void SetProcessValueHandler(int value, int maxValue, string str);

    public delegate void CompleteHandler();

    public delegate void WaitHandler();

    public delegate void ErrorProcHandler(string str);

    public delegate void BooleanHandler(bool b);
}
