// Stand-in for the DbProviderServices and provider manifest of MySQL Connector/NET's Entity Framework 4 provider:
// the store types of ProviderManifest.xml and command definitions built by SqlGenerator for MariaDB.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Linq;
using System.Xml;
using MySql.Data.MySqlClient;

namespace MySql.Data.Entity
{
    /// <summary>
    /// This stub serves one fixed manifest for every connection and builds each command with its
    /// own SqlGenerator, whereas Connector/NET chooses its manifest by server version.
    /// </summary>
    public sealed class MySqlEF4ProviderServices : DbProviderServices
    {
        public static readonly MySqlEF4ProviderServices Instance = new MySqlEF4ProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = (MySqlCommand)MySqlClientFactory.Instance.CreateCommand();
            var generator = new SqlGenerator(command);
            command.CommandText = generator.Generate(commandTree);
            command.CommandType = CommandType.Text;
            var function = commandTree is DbFunctionCommandTree ? ((DbFunctionCommandTree)commandTree).EdmFunction : null;
            foreach (var p in commandTree.Parameters)
            {
                if (command.Parameters.Contains(p.Key)) continue;
                var parameter = SqlGenerator.CreateParameter(p.Key, p.Value, null);
                if (function != null)
                {
                    var mode = function.Parameters[p.Key].Mode;
                    parameter.Direction = mode == ParameterMode.Out ? ParameterDirection.Output
                        : mode == ParameterMode.InOut ? ParameterDirection.InputOutput : ParameterDirection.Input;
                }
                command.Parameters.Add(parameter);
            }
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // This stub ignores the connection and never opens it, whereas Connector/NET opens the
            // connection and derives the token from the server version.
            return MySqlEF4ProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // Any token gives the same manifest here, whereas Connector/NET builds its manifest
            // for the server version the token names.
            return MySqlEF4ProviderManifest.Instance;
        }
    }

    internal sealed class MySqlEF4ProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const string Token = "MariaDB";
        internal static readonly MySqlEF4ProviderManifest Instance = new MySqlEF4ProviderManifest();
        private const char LikeEscape = '~';

        private MySqlEF4ProviderManifest()
            : base(XmlReader.Create(typeof(MySqlEF4ProviderManifest).Assembly.GetManifestResourceStream("MySql.Data.Entity.ProviderManifest.xml")))
        {
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // This stub refuses store schema information with an exception, whereas the
            // Connector/NET manifest returns its store schema definition and mapping, which EF
            // needs to read a database's schema.
            throw new ProviderIncompatibleException("The MariaDB provider has no store schema information (" + informationType + ").");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var storeName = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (edm.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                {
                    int? maxLength = MaxLength(storeType);
                    bool fixedLength = storeName == "char";
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, true, fixedLength, maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, fixedLength);
                }
                case PrimitiveTypeKind.Binary:
                {
                    int? maxLength = MaxLength(storeType);
                    bool fixedLength = storeName == "binary";
                    return maxLength.HasValue
                        ? TypeUsage.CreateBinaryTypeUsage(edm, fixedLength, maxLength.Value)
                        : TypeUsage.CreateBinaryTypeUsage(edm, fixedLength);
                }
                case PrimitiveTypeKind.Decimal:
                {
                    Facet precision, scale;
                    if (storeType.Facets.TryGetValue("Precision", false, out precision) && !precision.IsUnbounded && precision.Value != null &&
                        storeType.Facets.TryGetValue("Scale", false, out scale) && !scale.IsUnbounded && scale.Value != null)
                        return TypeUsage.CreateDecimalTypeUsage(edm, (byte)precision.Value, (byte)scale.Value);
                    return TypeUsage.CreateDecimalTypeUsage(edm);
                }
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(edm, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                case PrimitiveTypeKind.Binary:
                {
                    bool isString = kind == PrimitiveTypeKind.String;
                    int? maxLength = MaxLength(edmType);
                    Facet fixedFacet;
                    bool fixedLength = edmType.Facets.TryGetValue("FixedLength", false, out fixedFacet) && fixedFacet.Value != null && (bool)fixedFacet.Value;
                    if (fixedLength && maxLength.HasValue && maxLength.Value <= 255)
                        return isString ? TypeUsage.CreateStringTypeUsage(Store("char"), true, true, maxLength.Value)
                            : TypeUsage.CreateBinaryTypeUsage(Store("binary"), true, maxLength.Value);
                    if (maxLength.HasValue && maxLength.Value <= 65535)
                        return isString ? TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, maxLength.Value)
                            : TypeUsage.CreateBinaryTypeUsage(Store("varbinary"), false, maxLength.Value);
                    return TypeUsage.CreateDefaultTypeUsage(Store(isString ? "longtext" : "longblob"));
                }
                case PrimitiveTypeKind.Decimal:
                {
                    Facet precision, scale;
                    if (edmType.Facets.TryGetValue("Precision", false, out precision) && !precision.IsUnbounded && precision.Value != null &&
                        edmType.Facets.TryGetValue("Scale", false, out scale) && !scale.IsUnbounded && scale.Value != null)
                        return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), (byte)precision.Value, (byte)scale.Value);
                    return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), 18, 2);
                }
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDateTimeTypeUsage(Store("datetime"), null);
                case PrimitiveTypeKind.Time: return TypeUsage.CreateTimeTypeUsage(Store("time"), null);
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bool"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("utinyint"));
                case PrimitiveTypeKind.SByte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("double"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("guid"));
                default: throw new NotSupportedException("The MariaDB provider has no store type for " + kind + ".");
            }
        }

        private PrimitiveType Store(string name)
        {
            return GetStoreTypes().First(t => t.Name == name);
        }

        private static int? MaxLength(TypeUsage type)
        {
            Facet facet;
            if (type.Facets.TryGetValue("MaxLength", false, out facet) && !facet.IsUnbounded && facet.Value != null)
                return (int)facet.Value;
            return null;
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = LikeEscape;
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }
    }
}
