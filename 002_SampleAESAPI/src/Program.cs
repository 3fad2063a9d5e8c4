/*
 * Sets up the web host: controllers, Swagger documents for v1 and v2, and URL-segment API
 * versioning. It then runs the log4net and credential startup before building the app, and wires
 * the request pipeline. Startup.Loader runs before Build, so the shared AES key and token
 * credentials exist before the first request arrives.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Configuration.UserSecrets;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore;
using Swashbuckle.AspNetCore.SwaggerGen;
using Microsoft.AspNetCore.Mvc.Versioning;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Swashbuckle.AspNetCore.SwaggerUI;
using log4net;


using log4net.Config;
using log4net.Appender;
using log4net.Repository;
using log4net.Layout;
using System.Security.Cryptography;

internal class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        // Add services to the container.

        builder.Services.AddControllers();
        // Learn more about configuring Swagger/OpenAPI at https://aka.ms/aspnetcore/swashbuckle
        builder.Services.AddSwaggerGen(c =>
        {
            // The names "v1" and "v2" must match the Swagger UI endpoint paths set below.
            c.SwaggerDoc("v1", new Microsoft.OpenApi.Models.OpenApiInfo
             { Version = "v1", Title = "sample AES ", Description = "This v1 is an API  example for AES (.net 8) v1.0.0 " });
            c.SwaggerDoc("v2", new Microsoft.OpenApi.Models.OpenApiInfo
            { Version = "v2", Title = "sample AES ", Description = "This v2 is an API  example for AES (.net 8) v1.0.0 " });

            var xmlFilename = Assembly.GetExecutingAssembly().GetName().Name + ".xml";
            var xmlpath = Path.Combine(AppContext.BaseDirectory, xmlFilename);

        });
        // The version is read from the URL segment, as in api/v1/ShowData. Requests without a
        // version are treated as 1.0.
        builder.Services.AddApiVersioning(config =>
        {
            config.DefaultApiVersion = new ApiVersion(1, 0);
            config.AssumeDefaultVersionWhenUnspecified = true;
            config.ReportApiVersions = true;
            config.ApiVersionReader = new UrlSegmentApiVersionReader();

        });
        builder.Services.AddVersionedApiExplorer();
        builder.Services.Configure<ApiExplorerOptions>(setup =>
        {
            // "'v'VVV" formats version 1.0 as "v1", matching the Swagger document name.
            setup.GroupNameFormat = "'v'VVV";
            // Replaces the {version:apiVersion} route token with the concrete version in the
            // explored routes.
            setup.SubstituteApiVersionInUrl = true;
        });

        // =======================  setup logging to log4net ======================================================

        new Sample_AES_API.Startup().Loader(new string[] { }); // run general application startup functions



        var app = builder.Build();

        // Configure the HTTP request pipeline.
        if (app.Environment.IsDevelopment() || app.Environment.IsStaging())
        app.UseDeveloperExceptionPage();
        else
        app.UseHsts();

        app.UseHttpsRedirection();
        // Routing must come before authorization and endpoint mapping, so the matched endpoint is
        // known to later steps.
        app.UseRouting();
        app.UseAuthorization();

        app.UseSwagger();
        app.UseSwaggerUI(c =>
        {
            c.SwaggerEndpoint("/swagger/v1/swagger.json", "v1");
            c.SwaggerEndpoint("/swagger/v2/swagger.json", "v2");
        });

        app.UseEndpoints(endpoints =>
        {
            endpoints.MapControllers();
        });

        app.Run();


    }
}
