/*
 * Reads the type name a COM object reports about itself by asking it for IDispatch, fetching its
 * type information and reading that type's documentation name. Every failure along the way yields
 * an empty string instead of an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Rentarel.ZALDAZO.OutlookAddin
{
	public class ComHelper
	{
         /// <summary>
        /// Get the com objects type name
        /// </summary>
        /// <param name="comObj">the com object</param>
        /// <returns>the string name</returns>
        public static string GetTypeName(object comObj)
        {
            if (comObj == null)
                return string.Empty;
            if (!Marshal.IsComObject(comObj))
                return string.Empty;
            // The as-cast asks the COM object for the IDispatch interface declared below; objects
            // without it give null here.
            IDispatch dispatch = comObj as IDispatch;
            if (dispatch == null)
                return string.Empty;
            ITypeInfo typeInfo = null;

            try
            {
                try
                {
                    dispatch.GetTypeInfo(0, 0, out typeInfo);
                }
                catch (Exception ex)
                {
                    return string.Empty;
                }

                string typeName = "";
                string strTemp, strDocString;
                int iTemp = -1;

                try
                {
                    // Member id -1 asks for the documentation of the type itself rather than one
                    // of its members; only the name is kept.
                    typeInfo.GetDocumentation(-1, out typeName, out strTemp,
                       out iTemp, out strDocString);
                }
                catch (Exception ex)
                {
                    return string.Empty;
                }

                return typeName;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
            finally
            {
                // Runs on every return path, including the early returns inside the try, so the
                // type-info reference is released once.
                if (typeInfo != null) Marshal.ReleaseComObject(typeInfo);
            }
		}

        /// <summary>
        /// The layout is based on IUnknown, so the declared methods must follow IDispatch's slot
        /// order; GetTypeInfo is the last slot called.
        /// </summary>
        [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IDispatch
        {
            int GetTypeInfoCount(out int count);
            void GetTypeInfo(int iTInfo, int lcid, out ITypeInfo typeInfo);
        }
	}
}
