/*
 * Returns raw SQL filter fragments that begin with AND, so they can only be appended after an
 * existing WHERE condition. One fragment covers the vehicle columns and the other the trailer
 * columns. Each keeps a row only when at least one of its listed columns holds a value.
 */
using System;

namespace Utilities.DataAccessHelpers
{
    public class WehiclesHelper
    {
        public static string GetWehiclesQuery()
        {
            // A row passes when any column is neither NULL nor an empty string; a row with all
            // nine columns NULL or '' is excluded.
            return @"
        
                    AND 
                    (
                        (VPApprovement <> '' AND VPApprovement IS NOT NULL)
                        OR (Type <> '' AND Type IS NOT NULL)
                        OR (DateOfApplication <> '' AND DateOfApplication IS NOT NULL)
                        OR (Brand <> '' AND Brand IS NOT NULL)
                        OR (RegistrationNumber <> '' AND RegistrationNumber IS NOT NULL)
                        OR (Capacity <> '' AND Capacity IS NOT NULL)
                        OR (BodyNumber <> '' AND BodyNumber IS NOT NULL)
                        OR (EngineNumber <> '' AND EngineNumber IS NOT NULL)
                        OR (BrojMesta <> '' AND BrojMesta IS NOT NULL)
                    )

                ";
        }

        public static string GetTrailersQuery()
        {
            // TrailerKind is tested only for NULL, so an empty string there still lets the row
            // through.
            return @"
                        AND 
                        (
                            (TrailerType <> '' AND TrailerType IS NOT NULL)
                            OR (TrailerBrand <> '' AND TrailerBrand IS NOT NULL)
                            OR TrailerKind IS NOT NULL
                            OR (TrailerCapacity <> '' AND TrailerCapacity IS NOT NULL)
                            OR (TrailerRegistrationNumber <> '' AND TrailerRegistrationNumber IS NOT NULL)
                            OR (DatumPrijaveTrailer <> '' AND DatumPrijaveTrailer IS NOT NULL)
                            OR (BrojSasijeTrailer <> '' AND BrojSasijeTrailer IS NOT NULL)
                        )

                    ";
        }
    }
}
