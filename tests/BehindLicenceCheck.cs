using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace Bunifu.UI.WinForms.Tests
{
    internal static class BehindLicenceCheck
    {
        /// <summary>
        /// Creates a control the way new does, on an object of its own: the public constructor runs
        /// up to the licence check, which refuses, and the object is returned from behind it.
        /// </summary>
        public static T Create<T>() where T : Control
        {
            T control = (T)FormatterServices.GetUninitializedObject(typeof(T));
            TargetInvocationException error = Assert.Throws<TargetInvocationException>(
                () => typeof(T).GetConstructor(Type.EmptyTypes).Invoke(control, null));
            Assert.IsType<LicenseException>(error.InnerException);
            return control;
        }
    }
}
