/*
 * Message types sent through the notification center: an empty base type and a library-change
 * message carrying a status flag, a library type and the changed files.
 */
using System;
using SelnoTor;
using SelnoTor.LibManage;
using System.Collections.Generic;

namespace SelnoTor.LibManage.FileOperation
{
    /// <summary>
    /// 消息体
    /// </summary>
    public class UpdateMessage
    {
    }

    /// <summary>
    /// 库改变消息
    /// </summary>
    public class ChangeControllerMessage : UpdateMessage
    {
        public Boolean Status { get; set; }
        public LibraryType TypeInfo { get; set; }
        public List<ChangeFile> FileList { get; set; }
    }
}
