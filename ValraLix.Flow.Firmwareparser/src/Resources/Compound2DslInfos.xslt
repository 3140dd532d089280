<?xml version="1.0" encoding="utf-8"?>
<!--
  Turns Doxygen's XML output into a code description (FirmwareInfo.xsd). The input is one
  <doxygen> element holding the compounddef of every parsed file. The annotations reach the XML
  as elements, through the aliases the firmware parser gives Doxygen.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8" />

  <!-- a function declared in a header and defined in a source file stands in both compounds -->
  <xsl:key name="functionByName" match="memberdef[@kind='function']" use="name" />

  <xsl:variable name="functionRoles" select="'|event|eventCallback|getVariable|input|inputInit|output|outputInit|setVariable|'" />
  <xsl:variable name="paramRoles" select="'|enabled|field|fieldenabled|parameter|'" />
  <xsl:variable name="annotations" select="'|event|eventCallback|getVariable|input|inputInit|output|outputInit|setVariable|enabled|field|fieldenabled|parameter|default|multiplicity|firmwarename|drivername|productname|vendorname|producturl|vendorurl|'" />

  <xsl:template match="/">
    <xsl:variable name="files" select="doxygen/compounddef[@kind='file']" />
    <xsl:variable name="fileDocs" select="$files/briefdescription | $files/detaileddescription" />
    <CodeDescription>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'firmwarename'" />
      </xsl:call-template>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'drivername'" />
      </xsl:call-template>
      <xsl:if test="$fileDocs//simplesect[@kind='version']">
        <version><xsl:value-of select="normalize-space(($fileDocs//simplesect[@kind='version'])[1])" /></version>
      </xsl:if>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'productname'" />
      </xsl:call-template>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'vendorname'" />
      </xsl:call-template>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'producturl'" />
      </xsl:call-template>
      <xsl:call-template name="fileAnnotation">
        <xsl:with-param name="docs" select="$fileDocs" />
        <xsl:with-param name="name" select="'vendorurl'" />
      </xsl:call-template>
      <xsl:for-each select="$files[normalize-space(briefdescription) != '' or normalize-space(detaileddescription) != ''][1]">
        <xsl:call-template name="description">
          <xsl:with-param name="docs" select="briefdescription | detaileddescription" />
        </xsl:call-template>
      </xsl:for-each>
      <!-- undocumented functions are left out, as HIDE_UNDOC_MEMBERS says -->
      <xsl:apply-templates select="$files/sectiondef/memberdef[@kind='function']
        [generate-id() = generate-id(key('functionByName', name)[1])]
        [normalize-space(briefdescription) != '' or normalize-space(detaileddescription) != '' or detaileddescription//*]" />
    </CodeDescription>
  </xsl:template>

  <!-- the first annotation of that name in any file comment -->
  <xsl:template name="fileAnnotation">
    <xsl:param name="docs" />
    <xsl:param name="name" />
    <xsl:variable name="note" select="($docs//*[local-name() = $name])[1]" />
    <xsl:if test="$note">
      <xsl:element name="{$name}"><xsl:value-of select="normalize-space($note)" /></xsl:element>
    </xsl:if>
  </xsl:template>

  <xsl:template match="memberdef">
    <xsl:variable name="docs" select="briefdescription | detaileddescription" />
    <xsl:variable name="notes" select="$docs//*[not(ancestor::parameterlist)]" />
    <xsl:variable name="role" select="$notes[contains($functionRoles, concat('|', local-name(), '|'))][1]" />
    <function>
      <xsl:choose>
        <xsl:when test="$role">
          <xsl:element name="{local-name($role)}"><xsl:value-of select="normalize-space($role)" /></xsl:element>
        </xsl:when>
        <xsl:otherwise><none /></xsl:otherwise>
      </xsl:choose>
      <name><xsl:value-of select="normalize-space(name)" /></name>
      <type><xsl:value-of select="normalize-space(type)" /></type>
      <xsl:call-template name="description">
        <xsl:with-param name="docs" select="$docs" />
      </xsl:call-template>
      <xsl:if test="$notes[self::field]">
        <field><xsl:value-of select="normalize-space($notes[self::field][1])" /></field>
      </xsl:if>
      <xsl:if test="$notes[self::multiplicity]">
        <multiplicity><xsl:value-of select="normalize-space($notes[self::multiplicity][1])" /></multiplicity>
      </xsl:if>
      <!-- "f(void)" has one param of type void and no name -->
      <xsl:apply-templates select="param[not(normalize-space(type) = 'void' and not(declname))]" />
    </function>
  </xsl:template>

  <xsl:template match="param">
    <xsl:variable name="docs" select="../detaileddescription//parameteritem[parameternamelist/parametername = current()/declname]/parameterdescription" />
    <xsl:variable name="role" select="$docs//*[contains($paramRoles, concat('|', local-name(), '|'))][1]" />
    <param>
      <xsl:choose>
        <xsl:when test="$role">
          <xsl:element name="{local-name($role)}"><xsl:value-of select="normalize-space($role)" /></xsl:element>
        </xsl:when>
        <xsl:otherwise><none /></xsl:otherwise>
      </xsl:choose>
      <type>
        <xsl:value-of select="normalize-space(type)" />
        <!-- an array parameter is passed as a pointer -->
        <xsl:if test="array"> *</xsl:if>
      </type>
      <declname><xsl:value-of select="normalize-space(declname)" /></declname>
      <xsl:if test="$docs//default">
        <default><xsl:value-of select="normalize-space(($docs//default)[1])" /></default>
      </xsl:if>
      <xsl:call-template name="description">
        <xsl:with-param name="docs" select="$docs" />
      </xsl:call-template>
    </param>
  </xsl:template>

  <!-- the plain text of a description, without annotations, parameter lists and sections -->
  <xsl:template name="description">
    <xsl:param name="docs" />
    <xsl:variable name="text"><xsl:apply-templates select="$docs" mode="text" /></xsl:variable>
    <xsl:if test="normalize-space($text) != ''">
      <description><xsl:value-of select="normalize-space($text)" /></description>
    </xsl:if>
  </xsl:template>

  <xsl:template match="*" mode="text">
    <xsl:if test="not(contains($annotations, concat('|', local-name(), '|')))">
      <xsl:apply-templates mode="text" />
      <xsl:text> </xsl:text>
    </xsl:if>
  </xsl:template>

  <xsl:template match="parameterlist | simplesect" mode="text" />

  <xsl:template match="text()" mode="text">
    <xsl:value-of select="." />
  </xsl:template>
</xsl:stylesheet>
