using System;
using System.Threading;
using System.Threading.Tasks;

namespace ChipCommon.Helper
{
    /// <summary>
    /// Runs the action on a new background thread per call and returns a Task that completes when
    /// it finishes; an exception is logged and faults the Task.
    /// </summary>
    public static class Net40Helper
    {
        /// <summary>
        /// 模拟task 解决net40无sdk task的兼容性问题
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task Run(Action action)
        {
            //创建一个任务完成来源 TaskCompletionSource<object>
            //他管理一个 Task<object> 类型的任务  里面的任务是在线程中执行 所以TSource 的类型是object
            //至于构建的Task保存到TaskCompletionSource<object> 类中
            var tcs = new TaskCompletionSource<object>();
            //开启线程 去执行想要执行的任务
            var thread = new Thread(() =>
            {
                try
                {
                    //执行任务  Action是无参无返回值的任务  
                    action();
                    //设置任务完成 方便外部读取任务的状态
                    tcs.SetResult(null);
                }
                catch (Exception e)
                {
                    Common.Log.LogHelper.WriteLog("Net40Helper.Run", e);
                    tcs.SetException(e);
                }
            })
            {
                // A background thread does not keep the process alive on exit.
                IsBackground = true
            };
            thread.Start();
            //得到TaskCompletionSource管理的Task
            return tcs.Task;
        }
    }
}
