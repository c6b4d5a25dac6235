using System;
using System.Reflection;
using Nolics.ORMapper.Base;

namespace Telerik.DataAccess
{
    /// <summary>
    /// Hands the mapped classes of an assembly to the mapper.
    /// </summary>
    public static class DataConnection
    {
        /// <summary>
        /// Hands each class of the assembly that has the DataSource and NObject attributes to the mapper, so that
        /// <see cref="OdbDataProvider.Upgrade"/> creates their tables.
        /// </summary>
        /// <param name="force">Whether to hand the classes in again; the mapper keeps each class once, so they
        /// are handed in at every call either way.</param>
        /// <param name="assembly">The assembly of the mapped classes.</param>
        public static void Initialize(bool force, Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsDefined(typeof(DataSourceAttribute), false) && type.IsDefined(typeof(NObjectAttribute), false))
                    OdbDataProvider.RegisterClass(type);
            }
        }
    }
}
