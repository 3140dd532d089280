using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>
    /// Wiring of the compartment mapping into a designer: its rules, the rerouting of connectors
    /// when shapes move, and the menu commands a compartment-mapped designer does without.
    /// </summary>
    public static class CompartmentMappingUtil
    {
        private static readonly Dictionary<Type, ICompartmentMappingRouter> routers = new Dictionary<Type, ICompartmentMappingRouter>();
        private static readonly HashSet<Assembly> scannedAssemblies = new HashSet<Assembly>();

        /// <summary>
        /// The custom types of a domain model together with the compartment mapping rules (add
        /// rules of connectors, deleting rules of entries) its assembly declares. The routers of
        /// the assembly are registered on the way.
        /// </summary>
        public static Type[] AllCompartmentMappingRules(DomainModel domainModel, Type[] customDomainModelTypes)
        {
            if (domainModel == null)
                throw new ArgumentNullException("domainModel");
            List<Type> result = new List<Type>(customDomainModelTypes ?? new Type[0]);
            Assembly assembly = domainModel.GetType().Assembly;
            ScanRouters(assembly);
            foreach (Type type in LoadableTypes(assembly))
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(ICompartmentMappingRule).IsAssignableFrom(type))
                    continue;
                if (type.GetCustomAttributes(typeof(RuleOnAttribute), false).Length == 0)
                    continue;
                if (!result.Contains(type))
                    result.Add(type);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Reroutes the connectors at the shape whose links are compartment mapped, so their ends
        /// follow the entries they join (after the shape moved or was resized).
        /// </summary>
        public static void RerouteCompartmentMappings(ShapeElement shape)
        {
            NodeShape node = shape as NodeShape;
            if (node == null || node.IsDeleted || node.IsDeleting)
                return;
            List<BinaryLinkShape> connectors = new List<BinaryLinkShape>();
            connectors.AddRange(node.FromRoleLinkShapes);
            connectors.AddRange(node.ToRoleLinkShapes);
            foreach (BinaryLinkShape connector in connectors.Distinct())
                RerouteConnector(connector);
        }

        /// <summary>
        /// Reroutes one connector through the router of its link type. Returns false when the link is
        /// not compartment mapped.
        /// </summary>
        public static bool RerouteConnector(BinaryLinkShape connector)
        {
            if (connector == null || connector.IsDeleted || connector.IsDeleting)
                return false;
            ModelElement link = connector.ModelElement;
            if (link == null)
                return false;
            ICompartmentMappingRouter router = FindRouter(link.GetType());
            return router != null && router.Reroute(connector);
        }

        private static ICompartmentMappingRouter FindRouter(Type linkType)
        {
            ScanRouters(linkType.Assembly);
            lock (routers)
            {
                for (Type type = linkType; type != null; type = type.BaseType)
                {
                    ICompartmentMappingRouter router;
                    if (routers.TryGetValue(type, out router))
                        return router;
                }
            }
            return null;
        }

        private static void ScanRouters(Assembly assembly)
        {
            lock (routers)
            {
                if (!scannedAssemblies.Add(assembly))
                    return;
                foreach (Type type in LoadableTypes(assembly))
                {
                    if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(ICompartmentMappingRouter).IsAssignableFrom(type))
                        continue;
                    ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (constructor == null)
                        continue;
                    ICompartmentMappingRouter router = (ICompartmentMappingRouter)constructor.Invoke(null);
                    if (!routers.ContainsKey(router.LinkType))
                        routers.Add(router.LinkType, router);
                }
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// The entries of the element: the elements of type <typeparamref name="TEntry"/> it embeds.
        /// </summary>
        internal static IEnumerable<TEntry> EmbeddedEntries<TEntry>(ModelElement element) where TEntry : ModelElement
        {
            List<TEntry> entries = new List<TEntry>();
            foreach (ElementLink link in DomainRoleInfo.GetAllElementLinks(element))
            {
                if (link.IsDeleted || !link.GetDomainRelationship().IsEmbedding || link.LinkedElements.Count != 2)
                    continue;
                if (!ReferenceEquals(link.LinkedElements[0], element))
                    continue;
                TEntry entry = link.LinkedElements[1] as TEntry;
                if (entry != null && !entries.Contains(entry))
                    entries.Add(entry);
            }
            return entries;
        }

        #region Menu commands

        /// <summary>
        /// Removes the Reroute command: compartment-mapped connectors are placed by their routers.
        /// </summary>
        public static void RemoveRerouteCommand(IList<MenuCommand> menuCommands)
        {
            RemoveCommand(menuCommands, "RerouteLine");
        }

        /// <summary>
        /// Removes the Expand/Collapse command of compartment shapes: connectors end at the rows of
        /// the entries, which a collapsed compartment hides.
        /// </summary>
        public static void RemoveCompartmentShapeExpandCollapseCommand(IList<MenuCommand> menuCommands)
        {
            RemoveCommand(menuCommands, "CompartmentShapeExpandCollapse");
        }

        /// <summary>
        /// Removes the commands with the id the modeling shell's CommonModelingCommands gives under
        /// the name. The shell assembly is loaded by the time command sets build their lists.
        /// </summary>
        private static void RemoveCommand(IList<MenuCommand> menuCommands, string commandName)
        {
            if (menuCommands == null)
                throw new ArgumentNullException("menuCommands");
            CommandID id = CommonModelingCommandId(commandName);
            if (id == null)
                return;
            for (int i = menuCommands.Count - 1; i >= 0; i--)
            {
                MenuCommand command = menuCommands[i];
                if (command != null && id.Equals(command.CommandID))
                    menuCommands.RemoveAt(i);
            }
        }

        private static CommandID CommonModelingCommandId(string commandName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type commands = assembly.GetType("Microsoft.VisualStudio.Modeling.Shell.CommonModelingCommands", false);
                if (commands == null)
                    continue;
                FieldInfo field = commands.GetField(commandName, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                    return field.GetValue(null) as CommandID;
                PropertyInfo property = commands.GetProperty(commandName, BindingFlags.Public | BindingFlags.Static);
                if (property != null)
                    return property.GetValue(null, null) as CommandID;
            }
            return null;
        }

        #endregion
    }
}
