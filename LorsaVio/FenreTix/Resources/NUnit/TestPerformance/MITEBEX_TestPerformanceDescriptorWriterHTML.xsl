<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the XML history written by MITEBEX_TestPerformanceDescriptorWriterXml into an HTML page -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes"/>

  <xsl:template match="/testExecutionHistory">
    <html>
      <head>
        <title><xsl:value-of select="concat(@ns, '.', @className, '.', @methodName)"/></title>
      </head>
      <body>
        <h1><xsl:value-of select="concat(@ns, '.', @className, '.', @methodName)"/></h1>
        <p>Namespace: <xsl:value-of select="@ns"/></p>
        <p>Class: <xsl:value-of select="@className"/></p>
        <p>Method: <xsl:value-of select="@methodName"/></p>
        <p>Test name: <xsl:value-of select="@testName"/></p>
        <p>Test description: <xsl:value-of select="@testDescription"/></p>
        <table border="1">
          <tr>
            <th>start</th>
            <th>startTicks</th>
            <th>end</th>
            <th>endTicks</th>
            <th>elapsed</th>
            <th>elapsedTicks</th>
          </tr>
          <xsl:for-each select="testExecution">
            <tr>
              <td><xsl:value-of select="start"/></td>
              <td><xsl:value-of select="startTicks"/></td>
              <td><xsl:value-of select="end"/></td>
              <td><xsl:value-of select="endTicks"/></td>
              <td><xsl:value-of select="elapsed"/></td>
              <td><xsl:value-of select="elapsedTicks"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
