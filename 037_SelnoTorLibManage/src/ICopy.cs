/*
 * Contract for copying an object's state into another object, returning a Boolean.
 */
using System;

namespace SelnoTor.LibManage
{
    public interface ICopy
    {
        Boolean CopyTo(object obj);
    }
}
